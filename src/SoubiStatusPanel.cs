/*
 * Builds the equipment status screen. SoubiStatusPanel.Init fills the equipped weapon and armor
 * cards through DetailSoubiStatus and each accessory slot through DetailAkuseStatus. It then fills
 * the companion and pet sections, and finally lists the hero's totals before showing itself and
 * hiding the menu. Names follow the device's system language: Japanese, Korean, any Chinese
 * variant, or otherwise English. The weapon, armor and pet panels are opened from here, and the
 * weapon and armor lists call Init again when they close.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One accessory slot on the status screen; listIndex is the slot number, not an accessory table
/// row.
/// </summary>
public class DetailAkuseStatus:MonoBehaviour{
	[HideInInspector]
	public int listIndex;
	public Text plusAmountText,statusNameText,amountText;
	public Image akuseImage,akuseFrame;
	void Start () {
	}
	void Update () {
	}
	/// <summary>
	/// Passes this slot number to the accessory panel's init.
	/// </summary>
	public void PressAkuseButton(){
		CommonCanvas.s_CommonCanvas.menuPanel.soubiStatusPanel.akusePanel.AkusePanelInit (listIndex);
	}
	public void SetAkuseStatus(int akuseBoxNumber){
		listIndex = akuseBoxNumber;
		int akuseNumber=SavableSingleton<SaveData>.Instance.heroSaveData.setAkuseNumberList [listIndex];
		// This value and -1 below both leave the slot blank; any other value is used as a row in
		// the accessory table.
		if (akuseNumber == -10) {
			akuseImage.gameObject.SetActive (false);
			plusAmountText.text = string.Empty;
			statusNameText.text = string.Empty;
			amountText.text = string.Empty;
		} else if (akuseNumber == -1) {	//-1･･･未入手の場合。
			akuseImage.gameObject.SetActive (false);
			plusAmountText.text = string.Empty;
			statusNameText.text = string.Empty;
			amountText.text = string.Empty;
		} else {
			AkuseMaster thisAkuseMaster = CommonCanvas.s_CommonCanvas.akuseMasterTable.All [akuseNumber];
			akuseImage.gameObject.SetActive (true);
			akuseImage.sprite = CommonCanvas.s_CommonCanvas.akuseImageList [thisAkuseMaster.ImageNumber];
			//アクセサリーに+いくつだということを表記。
			int pAmount = SavableSingleton<SaveData>.Instance.akuseSaveDataList [akuseNumber].plusAmount;
			// As in the list rows, a zero plus value hides the "+N" label.
			if (pAmount != 0) {
				plusAmountText.gameObject.SetActive (true);
				plusAmountText.text ="+" + pAmount;
			} else {
				plusAmountText.gameObject.SetActive (false);
				plusAmountText.text = string.Empty;
			}

			//アクセサリーのレアリティに応じたフレイム画像を指定。
			akuseFrame.sprite = CommonCanvas.s_CommonCanvas.starRateFrameList [thisAkuseMaster.StarRate - 1];
			if (Application.systemLanguage == SystemLanguage.Japanese) {
				statusNameText.text = thisAkuseMaster.Name_ja;
			} else if (Application.systemLanguage == SystemLanguage.Korean) {
				statusNameText.text = thisAkuseMaster.Name_kan;
			}
			else if(Application.systemLanguage == SystemLanguage.Chinese
				||Application.systemLanguage == SystemLanguage.ChineseSimplified
				||Application.systemLanguage == SystemLanguage.ChineseTraditional)
			{
				statusNameText.text = thisAkuseMaster.Name_chu;
			}else{
				statusNameText.text= thisAkuseMaster.Name_en;
			}
			// Accessories show no amount here; only the image, frame, name and plus value are
			// filled.
			amountText.text = string.Empty;
		}
	}
}
/// <summary>
/// Summary card for the equipped weapon or armor, read from heroSaveData rather than from a list
/// selection.
/// </summary>
public class DetailSoubiStatus:MonoBehaviour{
	public Image soubiImage,soubiFrame;
	public Text soubiNameText,plusAmountText,statusText1,statusText2;
	public void SetBukiStatus(){
		int bukiNumber=SavableSingleton<SaveData>.Instance.heroSaveData.buki_number;
		SoubiMaster thisBukiMaster = CommonCanvas.s_CommonCanvas.bukiMasterTable.All [bukiNumber];
		soubiFrame.sprite = CommonCanvas.s_CommonCanvas.starRateFrameList [thisBukiMaster.StarRate-1];
		soubiImage.sprite = CommonCanvas.s_CommonCanvas.bukiImageList [thisBukiMaster.ImageNumber];
		if (Application.systemLanguage == SystemLanguage.Japanese) {
			soubiNameText.text = thisBukiMaster.Name_ja;
		} else if (Application.systemLanguage == SystemLanguage.Korean) {
			soubiNameText.text = thisBukiMaster.Name_kan;
		}
		else if(Application.systemLanguage == SystemLanguage.Chinese
			||Application.systemLanguage == SystemLanguage.ChineseSimplified
			||Application.systemLanguage == SystemLanguage.ChineseTraditional)
		{
			soubiNameText.text = thisBukiMaster.Name_chu;
		}
		else{
			soubiNameText.text = thisBukiMaster.Name_en;
		}
		// After the branch below, a nonzero value shows as "+N" and zero as an empty label.
		int pAmount = SavableSingleton<SaveData>.Instance.bukiSaveDataList [bukiNumber].plusAmount;
		plusAmountText.text ="+" +  pAmount;
		if (pAmount != 0) {
			plusAmountText.text ="+" +  pAmount;
		} else {
			plusAmountText.text = string.Empty;
		}
		// Uses the same tenth-per-plus integer boost as the list rows; Status 80 at +5 gives 80 +
		// 400/10 = 120, shown as "ATK + 120".
		statusText1.text ="ATK + "+(thisBukiMaster.Status 																//原本。
			+ SavableSingleton<SaveData>.Instance.bukiSaveDataList [bukiNumber].plusAmount	//プラス数。
			* thisBukiMaster.Status/10).ToString();

		// A zero rate leaves the second line empty instead of showing "RATE x 0 %".
		if (thisBukiMaster.StatusRate != 0) {
			statusText2.text ="RATE x "+ (thisBukiMaster.StatusRate 
				+ SavableSingleton<SaveData>.Instance.bukiSaveDataList [bukiNumber].plusAmount 
				* thisBukiMaster.StatusRate/10).ToString() + " %";
		} else {
			statusText2.text =string.Empty;
		}
	}
	public void SetBouguStatus(){
		int bouguNumber=SavableSingleton<SaveData>.Instance.heroSaveData.bougu_number;
		SoubiMaster thisBouguMaster = CommonCanvas.s_CommonCanvas.bouguMasterTable.All [bouguNumber];
		soubiFrame.sprite = CommonCanvas.s_CommonCanvas.starRateFrameList [thisBouguMaster.StarRate-1];
		soubiImage.sprite = CommonCanvas.s_CommonCanvas.bouguImageList [thisBouguMaster.ImageNumber];
		if (Application.systemLanguage == SystemLanguage.Japanese) {
			soubiNameText.text = thisBouguMaster.Name_ja;
		} else if (Application.systemLanguage == SystemLanguage.Korean) {
			soubiNameText.text = thisBouguMaster.Name_kan;
		}
		else if(Application.systemLanguage == SystemLanguage.Chinese
				||Application.systemLanguage == SystemLanguage.ChineseSimplified
				||Application.systemLanguage == SystemLanguage.ChineseTraditional)
		{
			soubiNameText.text = thisBouguMaster.Name_chu;
		}
		else{
			soubiNameText.text = thisBouguMaster.Name_en;
		}
		int pAmount = SavableSingleton<SaveData>.Instance.bouguSaveDataList [bouguNumber].plusAmount;
		plusAmountText.text ="+" +  pAmount;
		if (pAmount != 0) {
			plusAmountText.text ="+" +  pAmount;
		} else {
			plusAmountText.text = string.Empty;
		}
		// Same formula with a "DEF + " label; Status 30 at +1 gives 30 + 30/10 = 33.
		statusText1.text ="DEF + "+(thisBouguMaster.Status 																	//原本。
			+ SavableSingleton<SaveData>.Instance.bouguSaveDataList [bouguNumber].plusAmount	//プラス数。
			* thisBouguMaster.Status/10).ToString();

		if (thisBouguMaster.StatusRate != 0) {
			statusText2.text = "RATE x "+(thisBouguMaster.StatusRate 
				+ SavableSingleton<SaveData>.Instance.bouguSaveDataList [bouguNumber].plusAmount 
				* thisBouguMaster.StatusRate/10).ToString() + " %";
		} else {
			statusText2.text =string.Empty;
		}
	}
}

/// <summary>
/// Summary screen for the hero's gear, companion and pet; opening it hides the main menu and
/// closing it shows the menu again.
/// </summary>
public class SoubiStatusPanel : PanelParent {
	public SoubiPanel bukiPanel,bouguPanel;
	public AkusePanel akusePanel;
	public DetailSoubiStatus bukiButton,bouguButton;
	public DetailAkuseStatus[] akuseList;
	public Text[] totalStatusTextList;
	public Image girlImage;
	public Text girlNameText,girlDiscText,petNameText,petDiscText;
	public Button petButton;
	public Image petImage;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	/// <summary>
	/// Every section is refreshed from save data on each call, so returning from a list shows the
	/// latest purchases and equips.
	/// </summary>
	public override void Init(){
		//武器・防具を取得。
		bukiButton.SetBukiStatus ();
		bouguButton.SetBouguStatus ();

		//明示的にすべて初期化しておく。
		{
			int i;
			// Slot i shows setAkuseNumberList[i], so akuseList must not be longer than that saved
			// list.
			for(i=0;i<akuseList.Length;i++){
				akuseList[i].SetAkuseStatus (i);
			}
		}
		{
            // A negative number means no companion: the image is hidden and the texts cleared.
            int girlNumber = SavableSingleton<SaveData>.Instance.heroSaveData.girlNumber;
			//彼女がいるならば。
			if (girlNumber >= 0) {
                
				GirlMaster girlMaster = CommonCanvas.s_CommonCanvas.girlMasterTable.All [girlNumber];
				girlImage.gameObject.SetActive (true);
                // The first entry of nowGirlImageList is used whatever girlNumber is; only the
                // name and description come from the table row.
                girlImage.sprite = CommonCanvas.s_CommonCanvas.nowGirlImageList[0];
				if (Application.systemLanguage == SystemLanguage.Japanese) {
					girlNameText.text = girlMaster.Name_ja;
				} else if (Application.systemLanguage == SystemLanguage.Korean) {
					girlNameText.text = girlMaster.Name_kan;
				}
				else if(Application.systemLanguage == SystemLanguage.Chinese
						||Application.systemLanguage == SystemLanguage.ChineseSimplified
						||Application.systemLanguage == SystemLanguage.ChineseTraditional)
				{
					girlNameText.text = girlMaster.Name_chu;
				}
				else{
					girlNameText.text = girlMaster.Name_en;
				}
				girlDiscText.text = GirlContent.SetStatusText (girlMaster);

			}else{
				girlImage.gameObject.SetActive (false);
				girlNameText.text = string.Empty;
				girlDiscText.text = string.Empty;
			}

		}
		{
			//ペットがいるならば、
			int petNumber = SavableSingleton<SaveData> .Instance.heroSaveData.petNumber;
			// An owned pet disables the pet button and fills in its details; with no pet the
			// button is enabled and placeholder text appears in the device language.
			if(petNumber>=0){
				//いるのでボタンの購入を押せないように。
				petButton.interactable=false;
				PetMaster petMaster = CommonCanvas.s_CommonCanvas.petMasterTable.All [petNumber];

				// The thumbnail is loaded at runtime from Resources under Pet/<ImageString>/wait,
				// not from a sprite list on CommonCanvas.
				petImage.gameObject.SetActive(true);
				//そのペットのサムネイルを挿入。
				petImage.sprite = Resources.Load<Sprite> ("Pet/"+petMaster.ImageString+"/wait");
				//ペットの名前とディスクリプションを挿入
				if (Application.systemLanguage == SystemLanguage.Japanese) {
					petNameText.text = petMaster.Name_ja;
				}else if (Application.systemLanguage == SystemLanguage.Korean) {
					petNameText.text = petMaster.Name_kan;
				}else if(Application.systemLanguage == SystemLanguage.Chinese
						||Application.systemLanguage == SystemLanguage.ChineseSimplified
						||Application.systemLanguage == SystemLanguage.ChineseTraditional){
					petNameText.text = petMaster.Name_chu;
				}
					else{
					petNameText.text=petMaster.Name_en;
				}
				// RateAtk gets a "%" suffix and Speed an "s" suffix, for example "ATK: 150%  SPD:
				// 2s".
				petDiscText.text="ATK: "+petMaster.RateAtk+"% "+" SPD: "+petMaster.Speed+"s";
			}else{
				//未取得のためボタンの購入を押せるようにしておく。
				petButton.interactable=true;
				petImage.gameObject.SetActive(false);
				if (Application.systemLanguage == SystemLanguage.Japanese) {
					petNameText.text = "未選択";
					petDiscText.text="ペットを購入することができます。";
				}else if(Application.systemLanguage == SystemLanguage.Korean){
					petNameText.text = "선택되지 않음";
					petDiscText.text="애완 동물을 구입하실 수 있습니다.";
				}else if(Application.systemLanguage == SystemLanguage.Chinese
						||Application.systemLanguage == SystemLanguage.ChineseSimplified
						||Application.systemLanguage == SystemLanguage.ChineseTraditional){
					petNameText.text = "未选择";
					petDiscText.text="你可以买一个宠物。";
				}
					else{
					petNameText.text = "Unselected";
					petDiscText.text="You can buy a pet.";
				}
			}
		}
		//ヒーローのステータスを初期化。
		Hero.s_hero.status.HeroStatusInit ();
		//ゴールドと残り回数が変動している可能性があるので。
		Header.s_header.SetMoneyText ();
		Header.s_header.SetEndCountText ();
		//ステータスを表示（攻撃力、ＨＰなど・・・）
		for (int i = 0; i < totalStatusTextList.Length; i++) {
			// HeroStatusInit runs before this loop, and the loop reads statusList by position, so
			// totalStatusTextList must not be longer than statusList.
			totalStatusTextList [i].text = Hero.s_hero.status.statusList [i].ToString ();
		}
		// The panel is shown and flagged as open before the menu is hidden; SelfClose shows the
		// menu again after base.SelfClose.
		base.gameObject.SetActive (true);
		//ステータスパネルを開いている状態であることを記録。
		CommonCanvas.isSomeThingPanelOpen = true;
		//メニューを非表示に。
		CommonCanvas.s_CommonCanvas.menuPanel.gameObject.SetActive(false);
	}
	public override void SelfClose(){
		base.SelfClose ();
		//メニューの再表示。
		CommonCanvas.s_CommonCanvas.menuPanel.gameObject.SetActive (true);
	}
	//武器のリストを構築。
	public void OpenBukiPanel(){
		// BukiInit hides this panel, and closing the weapon list calls Init here again.
		bukiPanel.BukiInit ();
	}
	//防具のリストを構築。
	public void OpenBouguPanel(){
		bouguPanel.BouguInit ();
	}
	//ペットボタンを押したとき。
	public void OpenPetPanel(){
		CommonCanvas.s_CommonCanvas.OpenPetPanel ();
	}
}
