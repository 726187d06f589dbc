/*
 * The infinite-floor version of a level zone. Awake finds its text and effect children by name.
 * LineInit raises the zone level by 15000 per saved floor number, labels the zone, sizes the
 * collider, rolls the rare alert and re-pulses the collider. On Hero entry it writes the same
 * SaveData and ChangeLine static fields as ChangeLine. The difference is that enemy selection
 * opens to the whole enemy table and the equipment number comes from MugenGameMaster's gacha.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MugenChangeLine : MonoBehaviour 
{
	//激レアになった影響でフィールドを光らせるイメージ
	private Image rareEffectImage;

	//領域表示用テキスト
	private Text text;

	//激レア警報の警報率表示用
	private Text rareText;


	//場の強さ
	public int level;

	//実際の場の強さ
	private int nowLevel;

	//激レアの時に出す敵の番号
	public int rareEnemyNum;

	//装備の種類。
	//武器は0,防具は1、悪石は2
	[SerializeField]
	private int soubiSyurui;

	//ドロップ確率
	[SerializeField]
	private float dropRate;

	private float nowRate;

	private BoxCollider2D boxCol;

	//激レア警報発令中かどうか
	private bool isGekirare;





	//激レアの出現率。
	public float rareRate = -1f;//-1で補正なし

	void Awake ()
	{

		// Child objects named RareEffectImage, Text and RareText must exist under this transform
		// for these lookups to find their components.
		rareEffectImage = transform.FindChild("RareEffectImage").GetComponent<Image>();
		text = transform.FindChild("Text").GetComponent<Text>();
		rareText = transform.FindChild("RareText").GetComponent<Text>();
	}

	public void LineInit()
	{
		if(SavableSingleton<SaveData>.Instance.nowMugenFloorNumber==0)
		{
			this.nowLevel = this.level;
		}
		else
		{
			// Level 500 on floor 2 becomes 500 + 2*15000 = 30500; floor 0 keeps the set level, the
			// same result the formula would give.
			this.nowLevel = this.level + SavableSingleton<SaveData>.Instance.nowMugenFloorNumber * 15000;
		}


		if(Application.systemLanguage==SystemLanguage.Japanese)
		{
			text.text="Lv."+nowLevel+"領域";

		}
		else if(Application.systemLanguage==SystemLanguage.Korean)
		{
			text.text="Lv."+nowLevel+" 영역";
		}
		else if(Application.systemLanguage==SystemLanguage.Chinese||Application.systemLanguage==SystemLanguage.ChineseSimplified||Application.systemLanguage==SystemLanguage.ChineseTraditional)
		{

			text.text="Lv." + nowLevel+ " 区";
		}
		else
		{
			text.text="Lv."+nowLevel+" region";

		}


		//変更する後のRectTransformのサイズを調べ、コライダーのサイズを変える。
		this.boxCol = this.GetComponent<BoxCollider2D> ();

		RectTransform rect = this.GetComponent<RectTransform> ();

		Vector2 sizeRect = new Vector2(rect.sizeDelta.x,this.GetComponent<RectTransform>().sizeDelta.y);

		this.boxCol.size = sizeRect;



		//激レア警報に使うイメージのRectTransformをサイズに合わせる。
		float gekirareRand = Random.Range(0,100);

		// An integer roll of 0 to 99 must be below rareRate, so the default -1 never raises the
		// alert.
		if(gekirareRand < this.rareRate)
		{
			this.rareEffectImage.GetComponent<RectTransform>().sizeDelta = sizeRect;

			this.rareEffectImage.gameObject.SetActive(true);

			//警報率の表示
			int rate = Mathf.Min(100,Mathf.FloorToInt(Random.Range(0, 103)));

			// rate is 0 to 102 clamped to 100, so 100 comes up on 3 of 103 rolls. Under 30 the
			// alert may still fire but shows no text.
			if(rate>=30)
			{
				if(Application.systemLanguage==SystemLanguage.Japanese)
				{
					this.rareText.text="激レア警報発令中 " + rate + "%";

				}
				else if(Application.systemLanguage==SystemLanguage.Korean)
				{
					this.rareText.text="경보 발령 중 " + rate + "%";
				}
				else if(Application.systemLanguage==SystemLanguage.Chinese||Application.systemLanguage==SystemLanguage.ChineseSimplified||Application.systemLanguage==SystemLanguage.ChineseTraditional)
				{

					this.rareText.text="在警告发出 " + rate + "%";
				}
				else
				{
					this.rareText.text="WARNING " + rate + "%";

				}

				this.rareText.gameObject.SetActive(true);
			}
			else
			{
				this.rareText.gameObject.SetActive(false);
			}



			float gekirare= Random.Range(0,100);

			// Rate 30 passes when the 0 to 99 roll is at most 30, which is 31 of 100 values.
			if(gekirare<=rate)
			{
				isGekirare=true;
			}

		}
		else
		{
			isGekirare=false;
			this.rareEffectImage.gameObject.SetActive(false);

			this.rareText.gameObject.SetActive(false);
		}

		ReHit();


	}

	//一瞬コライダーを消して再配置する。
	public void ReHit()
	{

		//一度離れてくると一瞬コライダーを消すコルーチンを再実行
		StartCoroutine("ColOnOFF");
	}
	//再度Hitするように、一瞬コライダーを切ってまたONに
	private IEnumerator ColOnOFF()
	{
		BoxCollider2D myCol = this.GetComponent<BoxCollider2D> ();

		myCol.enabled = false;

		// One frame with the collider off lets an overlapping Hero trigger OnTriggerEnter2D again
		// when the collider returns.
		yield return null;

		myCol.enabled = true;
	}


	private void OnTriggerEnter2D(Collider2D col)
	{
		if (col.tag == "Hero") 
		{
			ChangeLevel();
		}
	}

	private void ChangeLevel()
	{



		if(Hero.s_hero.status.level<this.nowLevel && SavableSingleton<SaveData>.Instance.heroSaveData.nowStageName!="Tengoku")
		{
			//プレイヤーの方が弱かったら危険ダイアログを表示
			CommonCanvas.s_CommonCanvas.dangerPanel.gameObject.SetActive(true);
		}

		SavableSingleton<SaveData>.Instance.nowEnemyLevel = this.nowLevel;

		//無限のエリアは全ての敵から選ぶ
		SavableSingleton<SaveData>.Instance.minSelectEnemyNum = 0;

		// The enemy range covers every index of the enemy table, from 0 to Count-1.
		SavableSingleton<SaveData>.Instance.maxSelectEnemyNum = CommonCanvas.s_CommonCanvas.enemyMasterTable.All.Count - 1;

		// The settings go into ChangeLine's statics, so BattleEnemy.EnemyInit reads infinite and
		// normal zones the same way.
		ChangeLine.s_soubiSyurui = this.soubiSyurui;

		//星のレアで振り分けたリストから装備の番号を選ぶ
		ChangeLine.s_soubiNum = MugenGameMaster.s_mugenGameMaster.SelectMugenGatya(this.soubiSyurui);






		// The equipment number is rolled again on every entry, so
		// MugenGameMaster.s_mugenGameMaster must already have built its star lists in its Start.
		ChangeLine.s_dropRate = this.dropRate;

		//激レアならば警報をセット
		if(this.isGekirare)
		{
			BattlePanel.s_gekirareBool=true;

			BattlePanel.s_gekirareEnemyNumber=this.rareEnemyNum;
		}
		else
		{
			BattlePanel.s_gekirareBool=false;
		}



		Header.s_header.SetTekiseiLevelText(this.nowLevel);

		// BeforeLevel receives the raised level, not the base one.
		ChangeLine.BeforeLevel = this.nowLevel;
	}














}
