/*
 * A level zone on the field. LineInit labels the zone in the system language, matches its
 * BoxCollider2D to the RectTransform size, rolls whether a rare-enemy alert is active, and then
 * re-pulses the collider. When the Hero enters, ChangeLevel writes the zone's level and enemy
 * range into SaveData. It also writes the drop settings and alert into static fields that
 * BattleEnemy.EnemyInit and BattlePanel read for the following fights, so the last zone entered
 * wins.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ChangeLine : MonoBehaviour {


	/// <summary>
	/// These static drop settings are shared by every zone and are also written by MugenChangeLine,
	/// so only the latest write counts.
	/// </summary>
	public static int	s_soubiSyurui;

	public static int	s_soubiNum;

	//ドロップ確率
	public static float s_dropRate;

	public static int BeforeLevel;

	//領域表示用テキスト
	public Text text;

	//激レアになった影響でフィールドを光らせるイメージ
	public Image rareEffectImage;

	//激レア警報の警報率表示用
	public Text rareText;

	//場の強さ
	public int level;
	//最小敵生成番号
	public int minSelectNum;

	//最大敵生成番号
	public int maxSelectNum;

	//激レアの時に出す敵の番号
	public int rareEnemyNum;

	//装備の種類。
	//武器は0,防具は1、悪石は2
	[SerializeField]
	private int soubiSyurui;

	//装備の番号
	[SerializeField]
	private int soubiNum;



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
	}

	public void LineInit()
	{




		if(Application.systemLanguage==SystemLanguage.Japanese)
		{
			text.text="Lv."+level+"領域";

		}
		else if(Application.systemLanguage==SystemLanguage.Korean)
		{
			text.text="Lv."+level+" 영역";
		}
		else if(Application.systemLanguage==SystemLanguage.Chinese||Application.systemLanguage==SystemLanguage.ChineseSimplified||Application.systemLanguage==SystemLanguage.ChineseTraditional)
		{
			
			text.text="Lv." + level+ " 区";
		}
		else
		{
			text.text="Lv."+level+" region";

		}


		//変更する後のRectTransformのサイズを調べ、コライダーのサイズを変える。
		this.boxCol = this.GetComponent<BoxCollider2D> ();

		RectTransform rect = this.GetComponent<RectTransform> ();

		Vector2 sizeRect = new Vector2(rect.sizeDelta.x,this.GetComponent<RectTransform>().sizeDelta.y);

		this.boxCol.size = sizeRect;



		//激レア警報に使うイメージのRectTransformをサイズに合わせる。
		float gekirareRand = Random.Range(0,100);

		// An integer roll of 0 to 99 is tested against rareRate: 20 gives a 20 percent chance, and
		// the default -1 never passes.
		if(gekirareRand < this.rareRate)
		{
			this.rareEffectImage.GetComponent<RectTransform>().sizeDelta = sizeRect;

			this.rareEffectImage.gameObject.SetActive(true);

			//警報率の表示
			int rate = Mathf.Min(100,Mathf.FloorToInt(Random.Range(0, 103)));

			// rate comes from Range(0,103), which yields 0 to 102, so after the clamp 100 comes up
			// on 3 of 103 rolls. Rates under 30 can still raise the alert but show no percentage
			// text.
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

			// The alert is set when an integer from 0 to 99 is at most rate: rate 50 passes on 51
			// of 100 values, and rate 100 always passes.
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

		// Waiting one frame with the collider off lets a Hero already standing inside get a new
		// OnTriggerEnter2D when the collider is re-enabled.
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



		// No danger dialog is shown on the Tengoku stage, whatever the level gap.
		if(Hero.s_hero.status.level<this.level && SavableSingleton<SaveData>.Instance.heroSaveData.nowStageName!="Tengoku")
		{
			//プレイヤーの方が弱かったら危険ダイアログを表示
			CommonCanvas.s_CommonCanvas.dangerPanel.gameObject.SetActive(true);
		}

		SavableSingleton<SaveData>.Instance.nowEnemyLevel = this.level;

		SavableSingleton<SaveData>.Instance.minSelectEnemyNum = this.minSelectNum;

		SavableSingleton<SaveData>.Instance.maxSelectEnemyNum = this.maxSelectNum;

		s_soubiSyurui = this.soubiSyurui;

		s_soubiNum = this.soubiNum;

		s_dropRate = this.dropRate;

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




		Header.s_header.SetTekiseiLevelText(this.level);

		BeforeLevel = this.level;


	}














}
