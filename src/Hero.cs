/*
 * Persistent singleton for the player character. Awake keeps the first instance across scene
 * loads, wires TouchPoint and the image Animator, and computes the level from saved experience;
 * Start then builds stats from save data. CalcBattleLimit drains the saved battleLimit and starts
 * a battle at zero. AddHeroExp adds experience and recomputes the level only once the saved
 * threshold is reached.
 */
using UnityEngine;

public class Hero : MonoBehaviour {

	#region member variables

	public static Hero s_hero;  // ReferenceTo Control Object

	public CharaStatus status;

	[HideInInspector]
	public TouchPoint touchPoint;

	private GameObject childImage;
	private Animator imageAnim;

	[HideInInspector]
	public long nextLevelAmount = 0;


	private long nextExp = 0;
	//次のレベルまでの合計値
	private long nextTotalExp = 0;

	//* 定数宣言
	private const long KOTEI_EXP = 17;

	private float atkWaitTime = 0;

	#endregion

	public void Reset() {
		SavableSingleton<SaveData>.Instance.Reset();
	}

	void Awake() {
		// A duplicate made by a scene reload destroys itself, so s_hero keeps the first hero.
		if(s_hero != null) {
			Destroy(this.gameObject);
		}else{
			DontDestroyOnLoad(this.gameObject);
			s_hero = this;

			status = new CharaStatus();

			childImage = this.transform.FindChild("CharaImage").gameObject;
			touchPoint = this.GetComponent<TouchPoint>();
			imageAnim = childImage.GetComponent<Animator>();
			touchPoint.Init();

			// Runs in Awake so status.level and the header are ready before Start builds stats.
			CalcHeroLevel();

		}

	}

	// Use this for initialization
	void Start () {

		status.HeroStatusInit();

		CalcBattleLimit(40);

	}

	public void CalcBattleLimit(float rate) {

		// Does nothing while isTengoku is set; rate scales the per-frame drain, with callers
		// passing 40 on tap and 10 while walking.
		if(!CommonCanvas.isTengoku) {
		if(SavableSingleton<SaveData>.Instance.heroSaveData.battleLimit <= 0) {
			CommonCanvas.s_CommonCanvas.battlePanel.isBossBool = false;
			FadeCanvas.s_FadeCanvas.FadeBattle();
			// Clamps a negative remainder back to zero once the battle starts.
			SavableSingleton<SaveData>.Instance.heroSaveData.battleLimit = 0;
		}else{
			SavableSingleton<SaveData>.Instance.heroSaveData.battleLimit -= Time.deltaTime * rate	;
			Header.s_header.SetBattleLimitText(SavableSingleton<SaveData>.Instance.heroSaveData.battleLimit);
		}
		}
	}

	public void AttackCalc() {
	}

	public void DamageCalc() {
	}

	public void SetReStart() {
	}

	public void DamageEffect() {

		if(!childImage.GetComponent<iTween>()) {
			iTween.ColorFrom(childImage,iTween.Hash("color", new Color(255,0,0)
					, "time", 0.5f
					, "delay", 0.01f));
		}

	}

	public void CalcHeroLevel() {

		//最初に与えられた値
		long heroInitTotalExp = SavableSingleton<SaveData>.Instance.heroSaveData.totalExp;

		nextTotalExp = SavableSingleton<SaveData>.Instance.heroSaveData.nextTotalExp;
		status.level = SavableSingleton<SaveData>.Instance.heroSaveData.saveLevel;

		//最初でnewGameならレベルとか必要経験値とか
		if(nextTotalExp == 0 || heroInitTotalExp == 0) {
			status.level = 1;
			nextTotalExp = KOTEI_EXP;
			nextExp = KOTEI_EXP;
		}

		//必要経験値が今まで経験値以下になってやっとレベルが上がる
		while(heroInitTotalExp >= nextTotalExp) {

			status.level++;

			// Each level needs level/7.7 + 17, truncated; e.g. a new game with 40 exp reaches
			// level 2 (threshold 34), then level 3 (threshold 51), and stops.
			nextExp = (int)(status.level / 7.7f + KOTEI_EXP);
			nextTotalExp += nextExp;

		}

		SavableSingleton<SaveData>.Instance.heroSaveData.saveLevel = status.level;
		SavableSingleton<SaveData>.Instance.heroSaveData.nextTotalExp = nextTotalExp;

		//パワーポイントの計算
		int totalPoint = 0;
		for(int i=0;i<SavableSingleton<SaveData>.Instance.heroSaveData.pointList.Length;i++) {
			totalPoint += SavableSingleton<SaveData>.Instance.heroSaveData.pointList[i];
		}

		// Unspent points are 5 per level above 1 minus those allocated; e.g. level 3 with 4
		// allocated leaves 15 - 5 - 4 = 6.
		SavableSingleton<SaveData>.Instance.heroSaveData.furiwakePoint = status.level * 5 - 5 - totalPoint;

		nextLevelAmount = nextTotalExp - heroInitTotalExp;
		Header.s_header.SetLevelText(status.level);

	}

	public void AddHeroExp(int addExp) {

		SavableSingleton<SaveData>.Instance.heroSaveData.totalExp += addExp;

		// Compares with the cached nextTotalExp, so CalcHeroLevel must have run first; saving
		// happens only on level-up.
		if(SavableSingleton<SaveData>.Instance.heroSaveData.totalExp >= nextTotalExp) {
			CalcHeroLevel();
			SavableSingleton<SaveData>.Instance.Save();
		}

	}

}
