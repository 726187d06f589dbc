/*
 * Places a boss on the field map. Start hides it if the save data records it as beaten; otherwise
 * it loads the sprite from the boss table. Touching the Hero hands this object to the battle panel
 * and starts the fade into battle. The infinite variant checks a single save flag instead of the
 * per-boss list.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossObject : MonoBehaviour {

	//ボスの番号。初期化の時に使っているやつ。
	public int bossTableNumber;

	//無限のボスかどうか。これがtrueならboss_numberは無視される。
	[SerializeField]
	private bool isMugen;

	//ボスの画像
	public SpriteRenderer bossImage;
	//無限のボスかどうか
	public static bool isMugenBoss;

	public float bossRate = 1f;

	void Awake ()
	{

	}

	void Start ()
	{
		//無限のボスならIDに無限を格納し、画像表示
		if(this.isMugen)
		{
			// isMugenBoss is static, so when several bosses share a scene, the one whose Start
			// runs last decides its value.
			BossObject.isMugenBoss = true;

			if (SavableSingleton<SaveData>.Instance.mugenBossGekihaBoolInt == 1)//無限のボスをすでに撃破していたら消す
			{
				this.gameObject.SetActive (false);
				
			}
			else
			{
				this.gameObject.SetActive (true);	
			}
				
		}
		else//無限のボスでなかったらボスの図鑑を読み込んでボスの画像表示。
		{
			BossObject.isMugenBoss = false;

			//撃破していたら画面に表示しない
			if (SavableSingleton<SaveData>.Instance.bossGekihaList[this.bossTableNumber] != 0) 
			{
				this.gameObject.SetActive (false);

			} 
			else 
			{
				this.bossImage.sprite = Resources.Load<Sprite>("teki/" + CommonCanvas.s_CommonCanvas.bossMasterTable.All [this.bossTableNumber].ImageString);
				this.gameObject.SetActive(true);
			}
		}

	}



	private void OnCollisionEnter2D(Collision2D col)
	{
		//ヒーローと当たったらバトル開始
		if (col.gameObject.tag == "Hero")
		{
			CommonCanvas.s_CommonCanvas.battlePanel.isBossBool = true;

			CommonCanvas.s_CommonCanvas.battlePanel.bossObject = this;

			//画面暗くしてバトル開始。
			FadeCanvas.s_FadeCanvas.FadeBattle();



		}
	}







}
