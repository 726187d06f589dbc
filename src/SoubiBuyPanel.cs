/*
 * Shows a purchase dialog for one weapon, armor or accessory and completes the purchase. Init
 * records which table was chosen (0 weapon, 1 armor, 2 accessory) and which row, caches that row's
 * price, and enables buying only when the saved gold covers it. Buy then spends the cached price,
 * marks the item owned, equips it, refreshes the matching panel, saves and hides the dialog. Buy
 * relies on the fields that Init set, so Init must run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoubiBuyPanel : MonoBehaviour {
	public Text goldText,valueText,noMoneyText;
	public Button buyButton;
	private int selectNum;
	private int indexNum;
	private int thisValue;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	public void Init(int selectNumber,int indexNumber){
		selectNum = selectNumber;
		indexNum = indexNumber;
		goldText.text = SavableSingleton<SaveData>.Instance.moneyData.gold+" G";
		if (selectNum == 0) {
			SoubiMaster bukiMaster = CommonCanvas.s_CommonCanvas.bukiMasterTable.All [indexNum];
			thisValue = bukiMaster.Value;
			valueText.text = thisValue + "G";
		} else if (selectNum == 1) {
			SoubiMaster bouguMaster = CommonCanvas.s_CommonCanvas.bouguMasterTable.All [indexNum];
			thisValue = bouguMaster.Value;
			valueText.text = thisValue + "G";
		} else if (selectNum == 2) {
			AkuseMaster akuseMaster = CommonCanvas.s_CommonCanvas.akuseMasterTable.All [indexNum];
			thisValue = akuseMaster.Value;
			valueText.text = thisValue + "G";
		}
		//値段が所持ゴールドより高いなら。
		if (thisValue > SavableSingleton<SaveData>.Instance.moneyData.gold) {
			//ボタンを押せなくする。
			buyButton.interactable = false;
			//お金が足りないことを表示させる。
			noMoneyText.gameObject.SetActive (true);
		} else {
			//ボタンを押せない状態なら押せるようにする。
			buyButton.interactable = true;
			//お金が足りないことを知らせる非表示。
			noMoneyText.gameObject.SetActive (false);
		}
		base.gameObject.SetActive (true);
	}


	public void Buy(){
		SoundManager.Instance.PlaySE (4);
		//お金を払う。
		SavableSingleton<SaveData> .Instance.moneyData.gold-= thisValue;
		if (selectNum == 0) {
			SavableSingleton<SaveData>.Instance.bukiSaveDataList [indexNum].getBoolInt = 1;
			SavableSingleton<SaveData>.Instance.heroSaveData.buki_number = indexNum;
			// buki_number now points at the bought row, which is owned, so rebuilding the weapon
			// list re-equips and outlines that row.
			CommonCanvas.s_CommonCanvas.menuPanel.soubiStatusPanel.bukiPanel.BukiInit ();
		} else if (selectNum == 1) {
			SavableSingleton<SaveData>.Instance.bouguSaveDataList [indexNum].getBoolInt = 1;
			SavableSingleton<SaveData>.Instance.heroSaveData.bougu_number = indexNum;
			CommonCanvas.s_CommonCanvas.menuPanel.soubiStatusPanel.bouguPanel.BouguInit ();
		}else if(selectNum==2){
			// The accessory goes into the slot currently open in the accessory panel, and the
			// bought row overwrites whatever setAkuseNumberList held for that slot.
			int boxNumber=CommonCanvas.s_CommonCanvas.menuPanel.soubiStatusPanel.akusePanel.akuseBoxNumber;
			SavableSingleton<SaveData>.Instance.akuseSaveDataList [indexNum].getBoolInt = 1;
			SavableSingleton<SaveData>.Instance.heroSaveData.setAkuseNumberList [boxNumber] = indexNum;
			CommonCanvas.s_CommonCanvas.menuPanel.soubiStatusPanel.akusePanel.AkusePanelInit (boxNumber);
		}
		SavableSingleton<SaveData>.Instance.Save ();
		base.gameObject.SetActive (false);
	}

	public void SelfClose(){
		SoundManager.Instance.PlaySE (1);
		base.gameObject.SetActive (false);
	}
}
