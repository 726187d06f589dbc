/*
 * Each instance is one row in a weapon or armor list. SetBukiContent or SetBouguContent binds the
 * row to a table index, reads ownership and the plus value from save data, and writes the boosted
 * stats. It then hands off to SetCommon, which picks between the owned, hidden and buyable looks.
 * Pressing the row either opens the shared buy dialog for an unowned item or equips an owned one.
 * The equipped row is tracked in static fields on SoubiPanel so the previous row can be
 * un-highlighted.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoubiContent : MonoBehaviour {
	public Image thisImage,soubiImage,soubiFrame;				//images.
	public Button thisButton;						//このボタン。
	public Text soubiName ,plusAmountText		//-文字列。
				,statusText,statusRateText
				,noText,valueText;
	public Outline thisOutLine;						//このボタンを選択したときに付く枠。
	private int listIndex;							//リスト上の番号。
	/// <summary>
	/// SetCommon tests only for 1, so any other stored value falls through to the hidden or buyable
	/// branches.
	/// </summary>
	private int isGotNumber;						//武器、または防具が獲得済みであれば「1」になる。

	//初期化を行います。
	void Start () {
	}

	//更新
	void Update () {
	}

	public void SetBukiContent(int index){
		listIndex = index;
		SoubiMaster weaponMaster = CommonCanvas.s_CommonCanvas.bukiMasterTable.All [listIndex];
		soubiImage.sprite = CommonCanvas.s_CommonCanvas.bukiImageList [weaponMaster.ImageNumber];
		int pAmount=SavableSingleton<SaveData>.Instance.bukiSaveDataList [listIndex].plusAmount;
		//獲得済みであることをチェック。
		isGotNumber = SavableSingleton<SaveData>.Instance.bukiSaveDataList [listIndex].getBoolInt;
		//ステータスを装備している武器の「プラス値分」上乗せしておく。
		statusText.text = (weaponMaster.Status 												//原本。
			+ SavableSingleton<SaveData>.Instance.bukiSaveDataList [listIndex].plusAmount	//プラス数。
			* weaponMaster.Status/10).ToString();
		// The rate gets the same boost; StatusRate 20 at +2 gives 20 + 40/10 = 24, shown as "24
		// %".
		statusRateText.text = (weaponMaster.StatusRate 
			+ SavableSingleton<SaveData>.Instance.bukiSaveDataList [listIndex].plusAmount 
			* weaponMaster.StatusRate/10).ToString() + " %";
		// isGotNumber must be set before this call, and SetCommon's hidden branch replaces the
		// stat texts written above with question marks.
		SetCommon (weaponMaster, pAmount);
	}
	/// <summary>
	/// Picks one of three looks. An owned item shows its localized name, any nonzero plus value and
	/// a white clickable button. An unowned item with a negative Value shows question marks, a
	/// placeholder sprite and a dark disabled button. Any other unowned item shows its name and
	/// price on a light grey clickable button.
	/// </summary>
	private void SetCommon(SoubiMaster b,int pAmount){
		//獲得されている場合。
		if (isGotNumber == 1) {
			if (Application.systemLanguage == SystemLanguage.Japanese) {
				soubiName.text = b.Name_ja;
			} else if (Application.systemLanguage == SystemLanguage.Korean) {
				soubiName.text = b.Name_kan;
			} else if(Application.systemLanguage == SystemLanguage.Chinese
				||Application.systemLanguage == SystemLanguage.ChineseSimplified
				||Application.systemLanguage == SystemLanguage.ChineseTraditional)
			{
				soubiName.text = b.Name_chu;
			}else{
					soubiName.text = b.Name_en;
			}
			// A zero plus value hides the label instead of showing "+0".
			if (pAmount != 0) {
				plusAmountText.gameObject.SetActive (true);
				plusAmountText.text ="+" +  pAmount;
			} else {
				plusAmountText.gameObject.SetActive (false);
				plusAmountText.text = string.Empty;
			}

			//バリューは無し。
			valueText.gameObject.SetActive (false);
			//普通のボタンの色に戻しておく。
			thisImage.color = new Color32 (255, 255, 255, 255);
			//ボタンを押すことが出来るように。
			thisButton.interactable = true;
		} else if (b.Value < 0) {
			//値段なしの場合、まだ入手していない物は???を表示させる。
			soubiName.text = "???????";
			//プラス値は無し。
			plusAmountText.gameObject.SetActive (false);

			//ステータスはすべて？？？にする。
			statusText.text = "?????";
			statusRateText.text ="?????";
			//バリューも非表示。
			valueText.gameObject.SetActive (false);
			soubiImage.sprite = CommonCanvas.s_CommonCanvas.hatenaSprite;

			//色をグレーにして押せないイメージを与えちゃう。
			thisImage.color = new Color32 (70, 70, 70, 255);
			thisButton.interactable = false;
		} else {
			if (Application.systemLanguage == SystemLanguage.Japanese) {
				soubiName.text = b.Name_ja;
			} else if (Application.systemLanguage == SystemLanguage.Korean) {
				soubiName.text = b.Name_kan;
			}
			else if(Application.systemLanguage == SystemLanguage.Chinese
				||Application.systemLanguage == SystemLanguage.ChineseSimplified
				||Application.systemLanguage == SystemLanguage.ChineseTraditional)
			{
				soubiName.text = b.Name_chu;
			}
			else{
					soubiName.text = b.Name_en;
			}
			//プラス値は無し。
			plusAmountText.gameObject.SetActive (false);
			plusAmountText.text = string.Empty;

			//取得できる武器なら、バリューを表示させる。
			valueText.gameObject.SetActive (true);
			valueText.text = b.Value.ToString () + " G";
			//購入前のボタンの色にしておく。
			thisImage.color = new Color32 (200, 200, 200, 255);
			//ボタンを押すことが出来るように。
			thisButton.interactable = true;
		}
		//フレーム画像。
		soubiFrame.sprite = CommonCanvas.s_CommonCanvas.starRateFrameList [b.StarRate - 1];
		noText.text ="No." + listIndex;
	}
	public void SetBouguContent(int index){
		listIndex = index;
		SoubiMaster bouguMaster = CommonCanvas.s_CommonCanvas.bouguMasterTable.All [listIndex];
		soubiImage.sprite = CommonCanvas.s_CommonCanvas.bouguImageList [bouguMaster.ImageNumber];
		int pAmount = SavableSingleton<SaveData>.Instance.bouguSaveDataList [listIndex].plusAmount;
		//獲得済みであることをチェック。
		isGotNumber = SavableSingleton<SaveData>.Instance.bouguSaveDataList [listIndex].getBoolInt;
		//ステータスを装備している防具の「プラス値分」上乗せしておく。
		statusText.text = (bouguMaster.Status 												//原本。
			+ SavableSingleton<SaveData>.Instance.bouguSaveDataList [listIndex].plusAmount	//プラス数。
			* bouguMaster.Status/10).ToString();
		statusRateText.text = (bouguMaster.StatusRate 
			+ SavableSingleton<SaveData>.Instance.bouguSaveDataList [listIndex].plusAmount 
			* bouguMaster.StatusRate/10).ToString() + " %";
		SetCommon (bouguMaster, pAmount);
	}



	/// <summary>
	/// BukiInit also calls this for the equipped index, so a list refresh re-applies the equipped
	/// highlight through the same path as a tap.
	/// </summary>
	public void PressSelfBuki(){
		SoundManager.Instance.PlaySE (0);
		//未獲得ならば購入パネルを開く。
		if (SavableSingleton<SaveData>.Instance.bukiSaveDataList [listIndex].getBoolInt == 0) {
			// Passing 0 selects the weapon table in the buy dialog.
			CommonCanvas.s_CommonCanvas.soubiBuyPanel.Init (0, listIndex);
		} else {
			//以前装備していた武器の選択を解除して、装備セットする
			if (SoubiPanel.s_beforeBukiContent != null) {
				SoubiPanel.s_beforeBukiContent.ResetSoubi ();
			}
			UsingBuki ();
		}
	}
	public void PressSelfBougu(){
		SoundManager.Instance.PlaySE (0);
		//未獲得ならば購入パネルを開く。
		if (SavableSingleton<SaveData>.Instance.bouguSaveDataList [listIndex].getBoolInt == 0) {
			CommonCanvas.s_CommonCanvas.soubiBuyPanel.Init (1, listIndex);
		} else {
			//以前装備していた防具の選択を解除して、装備セットする
			if (SoubiPanel.s_beforeBouguContent != null) {
				SoubiPanel.s_beforeBouguContent.ResetSoubi ();
			}
			UsingBougu ();
		}
	}

	private void UsingBuki(){
		thisImage.color = new Color32 (255, 230, 255, 255);
		thisButton.interactable = false;
		SavableSingleton<SaveData>.Instance.heroSaveData.buki_number = listIndex;
		SavableSingleton<SaveData>.Instance.Save ();
		// Remembering this row lets the next equip call ResetSoubi on it, so only one weapon row
		// stays outlined and disabled.
		SoubiPanel.s_beforeBukiContent = this;
		thisOutLine.enabled = true;
	}
	private void UsingBougu(){
		thisImage.color = new Color32 (255, 230, 255, 255);
		thisButton.interactable = false;
		SavableSingleton<SaveData>.Instance.heroSaveData.bougu_number = listIndex;
		SavableSingleton<SaveData>.Instance.Save ();
		SoubiPanel.s_beforeBouguContent = this;
		thisOutLine.enabled = true;
	}
	/// <summary>
	/// Restores the owned look without touching save data; the equip call that follows writes the
	/// save.
	/// </summary>
	private void ResetSoubi(){
		thisOutLine.enabled = false;
		thisImage.color = new Color32 (255, 255, 255, 255);
		thisButton.interactable = true;
	}
}
