/*
 * Fills and shows the screen that appears after a lost battle. Init sets the crystal count and
 * whether hukkatuButton can be pressed. If the battle panel's enemy dropped something, Init then
 * shows that item's frame, image and localized name, and the newImageObject state, before it
 * activates the screen. dropSyurui picks the source: 0 reads bukiMasterTable, 1 bouguMasterTable,
 * 2 akuseMasterTable. dropNumber indexes both that table and the save-data list of the same kind.
 * Update keeps the crystal text and button state current while the screen is open.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleLose : MonoBehaviour
{
    public BattlePanel battlePanel;

    public GameObject getObject;
    public GameObject newImageObject;
    public Image getImage;
    public Image getImageFrame;
    public Text getName;
    public Text disc;
    public Text haveCrystalText;
    public Button hukkatuButton;
    public Button shopButton;

    void Update()
    {
        // Refreshed every frame so crystals bought in the shop show, and allow revival, while this
        // screen is open.
        haveCrystalText.text = ": " + SavableSingleton<SaveData>.Instance.moneyData.crystal;
        hukkatuButton.interactable = SavableSingleton<SaveData>.Instance.moneyData.crystal > 0;
    }

    public void PressShopButton()
    {
        // Only opens the shop through the shared CommonCanvas and does not close or change this
        // screen.
        CommonCanvas.s_CommonCanvas.OpenShopPanel();
    }

    public void Init()
    {
        IPCheck.CheckIP(shopButton.gameObject);
        haveCrystalText.text = ": " + SavableSingleton<SaveData>.Instance.moneyData.crystal;
        // Zero or negative crystals disable revival; Update enables it once crystals are bought.
        if(SavableSingleton<SaveData>.Instance.moneyData.crystal <= 0)
        {
            hukkatuButton.interactable = false;
        }
        else
        {
            hukkatuButton.interactable = true;
        }
        

        //アイテムゲットの表示
        if(battlePanel.bEnemy.isDrop)
        {
            // Both values come from the enemy that was just fought, so Init must run after that
            // enemy's drop has been decided.
            int syurui = battlePanel.bEnemy.dropSyurui;
            int number = battlePanel.bEnemy.dropNumber;

            if(syurui == 0)
            {
                SoubiMaster sm = CommonCanvas.s_CommonCanvas.bukiMasterTable.All[number];
                // StarRate counts from 1: a star rate of 1 takes frame 0, so StarRate must be
                // between 1 and the length of starRateFrameList.
                getImageFrame.sprite = CommonCanvas.s_CommonCanvas.starRateFrameList[sm.StarRate - 1];
                getImage.sprite = CommonCanvas.s_CommonCanvas.bukiImageList[sm.ImageNumber];
                // Japanese, Korean and the three Chinese system languages each get their own name
                // field, and every other language falls back to the English one.
                if(Application.systemLanguage == SystemLanguage.Japanese)
                {
                    getName.text = sm.Name_ja;
                }
                else if(Application.systemLanguage == SystemLanguage.Korean)
                {
                    getName.text = sm.Name_kan;
                }
                else if(Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional)
                {
                    getName.text = sm.Name_chu;
                }
                else
                {
                    getName.text = sm.Name_en;
                }
                // A getBoolInt of 0 in the save entry at the same index activates newImageObject.
                // Any other value hides it.
                int getBool = SavableSingleton<SaveData>.Instance.bukiSaveDataList[number].getBoolInt;
                if(getBool == 0)
                {
                    newImageObject.SetActive(true);
                }
                else
                {
                    newImageObject.SetActive(false);
                }
            }
            else if(syurui == 1)
            {
                // Same steps as the syurui 0 branch, but it reads the bougu table, image list and
                // save list.
                SoubiMaster sm = CommonCanvas.s_CommonCanvas.bouguMasterTable.All[number];
                getImageFrame.sprite = CommonCanvas.s_CommonCanvas.starRateFrameList[sm.StarRate - 1];
                getImage.sprite = CommonCanvas.s_CommonCanvas.bouguImageList[sm.ImageNumber];
                if(Application.systemLanguage == SystemLanguage.Japanese)
                {
                    getName.text = sm.Name_ja;
                }
                else if(Application.systemLanguage == SystemLanguage.Korean)
                {
                    getName.text = sm.Name_kan;
                }
                else if(Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional)
                {
                    getName.text = sm.Name_chu;
                }
                else
                {
                    getName.text = sm.Name_en;
                }
                int getBool = SavableSingleton<SaveData>.Instance.bouguSaveDataList[number].getBoolInt;
                if(getBool == 0)
                {
                    newImageObject.SetActive(true);
                }
                else
                {
                    newImageObject.SetActive(false);
                }
            }
            else if(syurui == 2)
            {
                // Same steps again for AkuseMaster, using the akuse table, images and save list.
                AkuseMaster am = CommonCanvas.s_CommonCanvas.akuseMasterTable.All[number];
                getImageFrame.sprite = CommonCanvas.s_CommonCanvas.starRateFrameList[am.StarRate - 1];
                getImage.sprite = CommonCanvas.s_CommonCanvas.akuseImageList[am.ImageNumber];
                if(Application.systemLanguage == SystemLanguage.Japanese)
                {
                    getName.text = am.Name_ja;
                }
                else if(Application.systemLanguage == SystemLanguage.Korean)
                {
                    getName.text = am.Name_kan;
                }
                else if(Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional)
                {
                    getName.text = am.Name_chu;
                }
                else
                {
                    getName.text = am.Name_en;
                }
                int getBool = SavableSingleton<SaveData>.Instance.akuseSaveDataList[number].getBoolInt;
                if(getBool == 0)
                {
                    newImageObject.SetActive(true);
                }
                else
                {
                    newImageObject.SetActive(false);
                }
            }

            // Saving and showing getObject also happen for a syurui other than 0, 1 or 2, which
            // leaves the image and name fields as they were.
            SavableSingleton<SaveData>.Instance.Save();
            getObject.SetActive(true);
        }
        else
        {
            // When the enemy dropped nothing, the whole item area is hidden.
            getObject.SetActive(false);
        }

        // The screen is activated last, after its contents are set. If it was inactive, its Update
        // starts running only from this point.
        gameObject.SetActive(true);
    }
}
