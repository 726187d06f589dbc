/*
 * Sets up a normal map on Start. It plays the BGM and records its number in BattlePanel, then
 * shows the localized map name. It places the character at the start point chosen by the static
 * s_StartPointNumber and counts this floor's girls into the header.
 */
using UnityEngine;
using UnityEngine.UI;


//ScrollViewのContentに使われるRectTransform(通称はゲームマスター)にアタッチされるスクリプト。
//場の強さの配置やキャラクター配置、背景の変更等
public class GameMaster : MonoBehaviour {

	//bgm変更
	public int bgmNumber;

	//マップ名
	public string mapName;

	public string engMapName;
	public string chuMapName;
	public string kanMapName;

	//キャラクターの配置
	public StartPoint[] startPointList;

	//女の子の事前配置
	public GirlNPC[] floorGilrList;


	public static int s_StartPointNumber;

	void Start ()
	{

		SoundManager.Instance.PlayBGM(this.bgmNumber);
		BattlePanel.s_backBGMNumber = this.bgmNumber;


		string[] mapNames={this.mapName,this.engMapName,this.chuMapName,this.kanMapName};
		CommonCanvas.s_CommonCanvas.OpenLogoPanel( LocalizeTextBox.SetLanguage(mapNames));



		this.startPointList [s_StartPointNumber].SetPoint ();

		//この階にいる女の子を何人いるかを確認。
		this.GirlListInit ();


		CommonCanvas.s_CommonCanvas.girlPanel.SelfClose ();//パネル全開されていて重いので


	}


	//この階にいる女の子の個数を確認
	public void GirlListInit()
	{
		Header.s_header.getCharaCount = 0;

		Header.s_header.allCharaCount = this.floorGilrList.Length;

		for(int i=0;i<this.floorGilrList.Length;i++)
		{
			// The header count is the sum of each girl's Init result, and the total is the array
			// length, shown as got/total such as 2/3.
			Header.s_header.getCharaCount+=this.floorGilrList[i].Init();
		}


		Header.s_header.newCharacterText.text = Header.s_header.getCharaCount + "/" + Header.s_header.allCharaCount;

	}








}
