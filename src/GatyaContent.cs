/*
 * Fills one gacha result slot from a Gatya. Init looks up the drawn item in the weapon, armor or
 * accessory master table held by CommonCanvas, sets the star-rate frame, item sprite and number
 * text, and records the draw in the shared save data. A first-time item flips its collection flag
 * and shows the new marker, while a repeat raises its plus count instead. Init also builds disc, a
 * localized multi-line description that GatyaPanel shows when the slot is tapped. Each category
 * repeats the same steps with its own tables and save list.
 */
using UnityEngine;
using UnityEngine.UI;

public class GatyaContent : MonoBehaviour
{
    /// <summary>
    /// Marker shown only when this draw is the item's first acquisition; it is hidden again on a
    /// repeat.
    /// </summary>
    public GameObject newImageObject;
    /// <summary>
    /// Activated at the start of every Init, whatever the category.
    /// </summary>
    public GameObject gatyaEffectObject;
    public Text noText;
    public Image image;
    public Image imageFrame;
    /// <summary>
    /// Highlight that GatyaPanel turns on for the selected slot and off for the previously selected
    /// one.
    /// </summary>
    public Outline outline;

    /// <summary>
    /// Description built by Init and read by GatyaPanel.PressGatyaButton; it stays null until Init
    /// has run once.
    /// </summary>
    [HideInInspector]
    public string disc;

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// syurui 0 takes the weapon branch, 1 the armor branch, and any other value falls to the
    /// accessory branch. indexNumber indexes the master table, but the save data list is indexed by
    /// the master's SortIndex, so the two numbers are not interchangeable.
    /// </summary>
    public void Init(Gatya gatya) {
        gatyaEffectObject.SetActive(true);
        if (gatya.syurui == 0) {
            SoubiMaster bukiMaster = CommonCanvas.s_CommonCanvas.bukiMasterTable.All[gatya.indexNumber];
            // StarRate is 1-based, so a 3-star item uses starRateFrameList[2]; a StarRate of 0
            // would index -1 and throw.
            imageFrame.sprite = CommonCanvas.s_CommonCanvas.starRateFrameList[bukiMaster.StarRate - 1];
            image.sprite = CommonCanvas.s_CommonCanvas.bukiImageList[bukiMaster.ImageNumber];
            noText.text = "No." + bukiMaster.SortIndex;

            // 図鑑データの書き込み
            if (SavableSingleton<SaveData>.Instance.bukiSaveDataList[bukiMaster.SortIndex].getBoolInt == 0) {
                // getBoolInt 0 means the item has not been obtained yet; marking it 1 here makes
                // every later draw of it count as a duplicate.
                SavableSingleton<SaveData>.Instance.bukiSaveDataList[bukiMaster.SortIndex].getBoolInt = 1;
                newImageObject.SetActive(true);
            }
            else {
                // A duplicate adds one to plusAmount before disc is built, so the text below
                // already shows the raised count; e.g. a second copy of an item at +0 reads +1.
                SavableSingleton<SaveData>.Instance.bukiSaveDataList[bukiMaster.SortIndex].plusAmount += 1;
                newImageObject.SetActive(false);
            }

            // Branches on the system language: Japanese, Korean, any of the three Chinese values,
            // otherwise English; each branch uses the matching name field.
            if (Application.systemLanguage == SystemLanguage.Japanese) {
                string val = "価格 : " + bukiMaster.Value.ToString() + " G";
                // A negative Value marks the item as not for sale and replaces the price line;
                // e.g. Value 300 gives a price of 300 G, while Value -1 gives the not-for-sale
                // label.
                if (bukiMaster.Value < 0) {
                    val = "価格 : 非売品";
                }
                // Four lines: number and name, base stat with its rate in percent, current plus
                // count, and price.
                disc = "No." + bukiMaster.SortIndex + " 武器「" + bukiMaster.Name_ja + "」\n"
                    + "攻撃力 : +" + bukiMaster.Status + " 倍率 : +" + bukiMaster.StatusRate + "%\n"
                    + "強化度数 : +" + SavableSingleton<SaveData>.Instance.bukiSaveDataList[bukiMaster.SortIndex].plusAmount + "\n"
                    + val;

            }
            else if (Application.systemLanguage == SystemLanguage.Korean) {
                string val = "Value : " + bukiMaster.Value.ToString() + " G";
                if (bukiMaster.Value < 0) {
                    val = "Value : 비매품";
                }
                disc = "No." + bukiMaster.SortIndex + "「" + bukiMaster.Name_kan + "」\n"
                    + "ATK : +" + bukiMaster.Status + " Rate : +" + bukiMaster.StatusRate + "%\n"
                    + "PLUS : +" + SavableSingleton<SaveData>.Instance.bukiSaveDataList[bukiMaster.SortIndex].plusAmount + "\n"
                    + val;
            }
            else if (Application.systemLanguage == SystemLanguage.Chinese
                || Application.systemLanguage == SystemLanguage.ChineseSimplified
                || Application.systemLanguage == SystemLanguage.ChineseTraditional) {
                string val = "Value : " + bukiMaster.Value.ToString() + " G";
                if (bukiMaster.Value < 0) {
                    val = "Value : 非卖品";
                }
                disc = "No." + bukiMaster.SortIndex + "「" + bukiMaster.Name_chu + "」\n"
                    + "ATK : +" + bukiMaster.Status + " Rate : +" + bukiMaster.StatusRate + "%\n"
                    + "PLUS : +" + SavableSingleton<SaveData>.Instance.bukiSaveDataList[bukiMaster.SortIndex].plusAmount + "\n"
                    + val;
            }
            else {
                string val = "Value : " + bukiMaster.Value.ToString() + " G";
                if (bukiMaster.Value < 0) {
                    val = "Value : Not for sale";
                }
                disc = "No." + bukiMaster.SortIndex + "[ " + bukiMaster.Name_en + " ]\n"
                    + "ATK : +" + bukiMaster.Status + " Rate : +" + bukiMaster.StatusRate + "%\n"
                    + "PLUS : +" + SavableSingleton<SaveData>.Instance.bukiSaveDataList[bukiMaster.SortIndex].plusAmount + "\n"
                    + val;
            }

        } 
        else if (gatya.syurui == 1) {
            SoubiMaster bouguMaster = CommonCanvas.s_CommonCanvas.bouguMasterTable.All[gatya.indexNumber];
            // Same 1-based StarRate lookup as the weapon branch, against the armor tables.
            imageFrame.sprite = CommonCanvas.s_CommonCanvas.starRateFrameList[bouguMaster.StarRate - 1];
            image.sprite = CommonCanvas.s_CommonCanvas.bouguImageList[bouguMaster.ImageNumber];
            noText.text = "No." + bouguMaster.SortIndex;

            // 図鑑データの書き込み
            if (SavableSingleton<SaveData>.Instance.bouguSaveDataList[bouguMaster.SortIndex].getBoolInt == 0) {
                // Armor uses its own save list, so weapon and armor entries with the same
                // SortIndex are tracked separately.
                SavableSingleton<SaveData>.Instance.bouguSaveDataList[bouguMaster.SortIndex].getBoolInt = 1;
                newImageObject.SetActive(true);
            }
            else {
                // Duplicate armor raises its own plusAmount, which the text below then shows.
                SavableSingleton<SaveData>.Instance.bouguSaveDataList[bouguMaster.SortIndex].plusAmount += 1;
                newImageObject.SetActive(false);
            }

            if (Application.systemLanguage == SystemLanguage.Japanese) {
                string val = "価格 : " + bouguMaster.Value.ToString() + " G";
                if (bouguMaster.Value < 0) {
                    val = "価格 : 非売品";
                }
                disc = "No." + bouguMaster.SortIndex + " 防具「" + bouguMaster.Name_ja + "」\n"
                    + "防御力 : +" + bouguMaster.Status + " 倍率 : +" + bouguMaster.StatusRate + "%\n"
                    + "強化度数 : +" + SavableSingleton<SaveData>.Instance.bouguSaveDataList[bouguMaster.SortIndex].plusAmount + "\n"
                    + val;
            }
            else if (Application.systemLanguage == SystemLanguage.Korean) {
                string val = "Value : " + bouguMaster.Value.ToString() + " G";
                if (bouguMaster.Value < 0) {
                    val = "Value : 비매품";
                }
                disc = "No." + bouguMaster.SortIndex + "「" + bouguMaster.Name_kan + "」\n"
                    + "DEF : +" + bouguMaster.Status + " Rate : +" + bouguMaster.StatusRate + "%\n"
                    + "PLUS : +" + SavableSingleton<SaveData>.Instance.bouguSaveDataList[bouguMaster.SortIndex].plusAmount + "\n"
                    + val;
            }
            else if (Application.systemLanguage == SystemLanguage.Chinese
                || Application.systemLanguage == SystemLanguage.ChineseSimplified
                || Application.systemLanguage == SystemLanguage.ChineseTraditional) {
                string val = "Value : " + bouguMaster.Value.ToString() + " G";
                if (bouguMaster.Value < 0) {
                    val = "Value : 非卖品";
                }
                disc = "No." + bouguMaster.SortIndex + "「" + bouguMaster.Name_chu + "」\n"
                    + "DEF : +" + bouguMaster.Status + " Rate : +" + bouguMaster.StatusRate + "%\n"
                    + "PLUS : +" + SavableSingleton<SaveData>.Instance.bouguSaveDataList[bouguMaster.SortIndex].plusAmount + "\n"
                    + val;
            }
            else {
                string val = "Value : " + bouguMaster.Value.ToString() + " G";
                if (bouguMaster.Value < 0) {
                    val = "Value : Not for sale";
                }
                disc = "No." + bouguMaster.SortIndex + "「" + bouguMaster.Name_en + "」\n"
                    + "DEF : +" + bouguMaster.Status + " Rate : +" + bouguMaster.StatusRate + "%\n"
                    + "PLUS : +" + SavableSingleton<SaveData>.Instance.bouguSaveDataList[bouguMaster.SortIndex].plusAmount + "\n"
                    + val;
            }

        }
        else {
            // Reached for syurui 2 and for any value other than 0 or 1, so such values are treated
            // as accessories.
            AkuseMaster akuse = CommonCanvas.s_CommonCanvas.akuseMasterTable.All[gatya.indexNumber];
            imageFrame.sprite = CommonCanvas.s_CommonCanvas.starRateFrameList[akuse.StarRate - 1];
            image.sprite = CommonCanvas.s_CommonCanvas.akuseImageList[akuse.ImageNumber];
            noText.text = "No." + akuse.SortIndex;
            
            // 図鑑データの登録
            if (SavableSingleton<SaveData>.Instance.akuseSaveDataList[akuse.SortIndex].getBoolInt == 0) {
                // First accessory draw marks it obtained in the accessory save list.
                SavableSingleton<SaveData>.Instance.akuseSaveDataList[akuse.SortIndex].getBoolInt = 1;
                newImageObject.SetActive(true);
            }
            else {
                SavableSingleton<SaveData>.Instance.akuseSaveDataList[akuse.SortIndex].plusAmount += 1;
                newImageObject.SetActive(false);
            }

            if (Application.systemLanguage == SystemLanguage.Japanese) {
                string val = "価格 : " + akuse.Value.ToString() + " G";
                if (akuse.Value < 0) {
                    val = "価格 : 非売品";
                }
                // The stat line comes from AkuseContent.SetAkuseText in place of the Status and
                // StatusRate pair used for weapons and armor.
                string akuseText = AkuseContent.SetAkuseText(akuse);
                disc = "No." + akuse.SortIndex + " アクセサリー「" + akuse.Name_ja + "」\n"
                    + akuseText + "\n"
                    + "強化度数 : +" + SavableSingleton<SaveData>.Instance.akuseSaveDataList[akuse.SortIndex].plusAmount + "\n"
                    + val;
            }
            else if (Application.systemLanguage == SystemLanguage.Korean) {
                string val = "Value : " + akuse.Value.ToString() + " G";
                if (akuse.Value < 0) {
                    val = "Value : 비매품";
                }
                string akuseText = AkuseContent.SetAkuseText(akuse);
                disc = "No." + akuse.SortIndex + "「" + akuse.Name_kan + "」\n"
                    + akuseText + "\n"
                    + "PLUS : +" + SavableSingleton<SaveData>.Instance.akuseSaveDataList[akuse.SortIndex].plusAmount + "\n"
                    + val;
            }
            else if (Application.systemLanguage == SystemLanguage.Chinese
                || Application.systemLanguage == SystemLanguage.ChineseSimplified
                || Application.systemLanguage == SystemLanguage.ChineseTraditional) {
                string val = "Value : " + akuse.Value.ToString() + " G";
                if (akuse.Value < 0) {
                    val = "Value : 非卖品";
                }
                string akuseText = AkuseContent.SetAkuseText(akuse);
                disc = "No." + akuse.SortIndex + "「" + akuse.Name_chu + "」\n"
                    + akuseText + "\n"
                    + "PLUS : +" + SavableSingleton<SaveData>.Instance.akuseSaveDataList[akuse.SortIndex].plusAmount + "\n"
                    + val;
            }
            else {
                string val = "Value : " + akuse.Value.ToString() + " G";
                if (akuse.Value < 0) {
                    val = "Value : Not for sale";
                }
                string akuseText = AkuseContent.SetAkuseText(akuse);
                disc = "No." + akuse.SortIndex + "「" + akuse.Name_en + "」\n"
                    + akuseText + "\n"
                    + "PLUS : +" + SavableSingleton<SaveData>.Instance.akuseSaveDataList[akuse.SortIndex].plusAmount + "\n"
                    + val;
            }

        }
    }
}
