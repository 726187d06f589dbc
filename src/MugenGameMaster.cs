/*
 * Sets up an infinite floor. Awake registers the static instance and blanks the girl counter.
 * Start plays the BGM and sorts every weapon, armor and evil stone index into five lists by
 * StarRate. It then shows the map name with the floor number, places the character and saves its
 * position. MugenChangeLine later calls SelectMugenGatya to pick a drop from those lists.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


//ScrollViewのContentに使われるRectTransform(通称はゲームマスター)にアタッチされるスクリプト。
//場の強さの配置やキャラクター配置、背景の変更等
public class MugenGameMaster : MonoBehaviour
{

	//bgm変更
	public int bgmNumber;

	//マップ名
	public string mapName;

	public string engMapName;
	public string chuMapName;
	public string kanMapName;

    //装備星のリストじゃ
	private List<List<int>> bukiRateList=new List<List<int>>();//5つ星毎の番号リスト
	private List<List<int>> bouguRateList=new List<List<int>>();//5つ星毎の番号リスト
	
	private List<List<int>> akuseRateList=new List<List<int>>();//5つ星毎の番号リスト

	//武器、防具、悪石のガチャ、どれで何を取得するかを記憶
	private Gatya gatya=new Gatya();

    //キャラクターの配置
    public StartPoint startPoint;

	public static MugenGameMaster s_mugenGameMaster;





	void Awake()
	{

		Header.s_header.newCharacterText.text="-/-";
		s_mugenGameMaster=this;
	}


	void Start()
	{
		
		SoundManager.Instance.PlayBGM(this.bgmNumber);

		//無限じゃないやつ。一応この階のbgmNumberを保存しておく。

		BattlePanel.s_backBGMNumber = this.bgmNumber;

		this.StarRateFuriwake();


		string[] mapNames={this.mapName,this.engMapName,this.chuMapName,this.kanMapName};

		// Saved floor 0 is shown as 1F, and floor 1 as 2F.
		CommonCanvas.s_CommonCanvas.OpenLogoPanel( LocalizeTextBox.SetLanguage(mapNames)+ (SavableSingleton<SaveData>.Instance.nowMugenFloorNumber+1) + "F");

		this.startPoint.SetPoint ();


		SavableSingleton<SaveData>.Instance.heroSaveData.heroPosX = Hero.s_hero.transform.position.x;
		SavableSingleton<SaveData>.Instance.heroSaveData.heroPosY = Hero.s_hero.transform.position.y;

		// This save happens right after SetPoint, so the stored position is the floor's starting
		// point.
		SavableSingleton<SaveData>.Instance.Save();
	}


	//j返し値は武器、防具、悪石の番号
	public int SelectMugenGatya(int syurui)
	{
		// A fresh Gatya is made on each call, and only its indexNumber is returned.
		gatya=new Gatya();



		gatya.syurui = syurui;


		//ガチャを引く。
		int starFuri=0;

		// A float roll from 0 to 100 chooses the list. Below 8 picks list 2 (StarRate 3), about 8
		// percent; 8 to 30 picks list 1 (StarRate 2), about 22 percent; the rest pick list 0
		// (StarRate 1).
		float starRand = Random.Range(0f,100f);

		if(starRand<8f)//四つ星の確率
		{
			starFuri=2;
		}
		else if(starRand<=30f && starRand>=8f)//三つ星の確率
		{
			starFuri=1;
		}

		if (gatya.syurui == 0)
		{
			// Picks an item index uniformly from the chosen list.
			int kotaiNum = Random.Range(0,bukiRateList[starFuri].Count);
			
			gatya.indexNumber=bukiRateList[starFuri][kotaiNum];

		}
		else if (gatya.syurui == 1)
		{
			int kotaiNum = Random.Range(0,bouguRateList[starFuri].Count);
			
			gatya.indexNumber=bouguRateList[starFuri][kotaiNum];

		}
		else if (gatya.syurui == 2)
		{
			int kotaiNum = Random.Range(0,akuseRateList[starFuri].Count);
			
			gatya.indexNumber=akuseRateList[starFuri][kotaiNum];

		}


		return gatya.indexNumber;

	}


	//初めにそれぞれのリストに技群の番号を振り分けていく。
	private void StarRateFuriwake()
	{
		//まず格納用のリストを５つ作成
		for(int i = 0;i<5;i++)
		{
			List<int> kotaiRateList = new List<int>();
			
			this.bukiRateList.Add(kotaiRateList);

		}


		//それぞれの武器の星レアから、上記のリストに番号を振り分ける
		for(int i = 0;i<CommonCanvas.s_CommonCanvas.bukiMasterTable.All.Count;i++)
		{
			// StarRate must be 1 to 5 to land in one of the five lists; for example, a weapon at
			// index 7 with StarRate 4 goes into list 3.
			int starFuri = CommonCanvas.s_CommonCanvas.bukiMasterTable.All[i].StarRate-1;
			
			this.bukiRateList[starFuri].Add(i);
		}


		//まず格納用のリストを５つ作成
		for(int i = 0;i<5;i++)
		{
			List<int> kotaiRateList = new List<int>();
			
			this.bouguRateList.Add(kotaiRateList);

		}


		//それぞれの防具の星レアから、上記のリストに番号を振り分ける
		for(int i = 0;i<CommonCanvas.s_CommonCanvas.bouguMasterTable.All.Count;i++)
		{
			int starFuri = CommonCanvas.s_CommonCanvas.bouguMasterTable.All[i].StarRate-1;
			
			this.bouguRateList[starFuri].Add(i);
		}



		//まず格納用のリストを５つ作成
		for(int i = 0;i<5;i++)
		{
			List<int> kotaiRateList = new List<int>();
			
			this.akuseRateList.Add(kotaiRateList);

		}


		//それぞれの悪石の星レアから、上記のリストに番号を振り分ける
		for(int i = 0;i<CommonCanvas.s_CommonCanvas.akuseMasterTable.All.Count;i++)
		{
			int starFuri = CommonCanvas.s_CommonCanvas.akuseMasterTable.All[i].StarRate-1;
			
			this.akuseRateList[starFuri].Add(i);
		}


	}

}
