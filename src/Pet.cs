/*
 * Drives a battle pet that attacks on its own timer. Init loads the pet chosen in the save data,
 * its wait and attack sprite sets and its speed. Update then fills atkTimer while the battle panel
 * is fighting, updates the speed bar, and calls Atk each time the timer reaches speed. Atk deals
 * damage to the battle panel's enemy, while Changer and AtkChanger step through the wait and
 * attack sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pet : BattleCharacter {

	private Image petImage;
	/// <summary>
	/// Frame order for the wait loop, going up and back so sprites 0 to 3 ping-pong; the wait set
	/// needs at least four sprites.
	/// </summary>
	private int[] intList = { 0, 1, 2, 3, 2, 1 };
	private int spriteNum;
	private int atkSpriteNum;
	private Sprite[] waitImageList;
	private Sprite[] attackImageList;
	[HideInInspector]
	public float speed;
	[HideInInspector]
	public int atkRate;
	[HideInInspector]
	public bool isAttack;

	void Awake() {

	}

	// Use this for initialization
	public override void Init () {
		base.Init();
		gameObject.SetActive(true);
		PetMaster petMaster = CommonCanvas.s_CommonCanvas.petMasterTable.All[SavableSingleton<SaveData>.Instance.heroSaveData.petNumber];
		waitImageList = Resources.LoadAll<Sprite>("Pet/" + petMaster.ImageString + "/wait");
		attackImageList = Resources.LoadAll<Sprite>("Pet/" + petMaster.ImageString + "/attack");

		// Display size is 1.4 times the first wait sprite's width, capped at 150; for example, 80
		// gives 112 and 120 gives 150. The wait set must not be empty.
		var width = Mathf.Min(waitImageList[0].textureRect.width * 1.4f, 150.0f);
		petImage = transform.FindChild("PetImage").GetComponent<Image>();
		petImage.rectTransform.sizeDelta = new Vector2(width, width);

		speed = petMaster.Speed;
		atkRate = petMaster.RateAtk;
		CalcSpeedBar();
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (CommonCanvas.s_CommonCanvas.battlePanel.isBattling) {
			atkTimer += Time.deltaTime;
			CalcSpeedBar();
			// CalcSpeedBar clamps atkTimer to speed, so this check fires on the frame the timer
			// reaches it.
			if (atkTimer >= speed) {
				atkTimer = 0.0f;
				Atk();
			}
		}
	}

	/// <summary>
	/// 攻撃.
	/// </summary>
	public override void Atk () {
		base.Atk();
		SoundManager.Instance.PlaySE(16);
		anim.SetBool("Attack", true);
		// 攻撃力をセット
		long atkPow = CommonCanvas.s_CommonCanvas.battlePanel.battleStatus.petAtk;

		// クリティカル判定
		var rate = Random.Range(0.0f, 100.0f);
		bool isCri = false;
		// Critical chance and multiplier come from the hero's battle stats: a roll from 0 to 100
		// at or below heroCritical multiplies the power.
		if (rate <= CommonCanvas.s_CommonCanvas.battlePanel.battleStatus.heroCritical) {
			isCri = true;
			atkPow = (long)(atkPow * CommonCanvas.s_CommonCanvas.battlePanel.battleStatus.heroCriRate);
		}

		// 乱数
		atkPow = (long)Random.Range(atkPow, atkPow * 1.2f);

		// ダメージ処理
		CommonCanvas.s_CommonCanvas.battlePanel.bEnemy.Damage(isCri, atkPow);
	}

	public override void CalcSpeedBar () {
		if (atkTimer <= 0) {
			speedBar.localScale = new Vector3(0, 1, 1);
		} else if (atkTimer >= speed) {
			speedBar.localScale = new Vector3(1, 1, 1);
			atkTimer = speed;
		} else {
			speedBar.localScale = new Vector3(atkTimer / speed, 1, 1);
		}
	}

	public void AtkChanger() {
		// Each call shows the next attack sprite. The call after the last one resets the index and
		// ends the attack animation state.
		if (atkSpriteNum < attackImageList.Length) {
			petImage.sprite = attackImageList[atkSpriteNum];
			atkSpriteNum++;
		} else {
			atkSpriteNum = 0;
			anim.SetBool("Attack", false);
			isAttack = false;
		}
	}

	public void Changer() {
		petImage.sprite = waitImageList[intList[spriteNum]];
		// The index runs from 0 to 5 over intList and then wraps.
		if (spriteNum < 5) {
			spriteNum++;
		} else {
			spriteNum = 0;
		}
	}

}
