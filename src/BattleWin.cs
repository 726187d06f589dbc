using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Result panel. It applies an item drop, or a crystal chance when there is no drop, and saves.
/// </summary>
public class BattleWin : MonoBehaviour
{
	public void Init()
	{
		if (this.battlePanel.bEnemy.isDrop)
		{
			// Drop kind: 0 is weapon, 1 is armor, 2 is accessory. Any other value shows the get
			// panel with no item set.
			int syurui = this.battlePanel.bEnemy.dropSyurui;
			int num = this.battlePanel.bEnemy.dropNumber;
			if (syurui == 0)
			{
				SoubiMaster sou = CommonCanvas.s_CommonCanvas.bukiMasterTable.All[num];
				// StarRate starts at 1, so the frame index is StarRate-1.
				this.getImageFrame.sprite = CommonCanvas.s_CommonCanvas.starRateFrameList[sou.StarRate - 1];
				this.getImage.sprite = CommonCanvas.s_CommonCanvas.bukiImageList[sou.ImageNumber];
				if (Application.systemLanguage == SystemLanguage.Japanese)
				{
					this.getName.text = sou.Name_ja;
				}
				else if (Application.systemLanguage == SystemLanguage.Korean)
				{
					this.getName.text = sou.Name_kan;
				}
				else if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional)
				{
					this.getName.text = sou.Name_chu;
				}
				else
				{
					this.getName.text = sou.Name_en;
				}
				// The first copy marks the item owned and shows NEW; each later copy adds 1 to
				// plusAmount.
				int a = SavableSingleton<SaveData>.Instance.bukiSaveDataList[num].getBoolInt;
				if (a == 0)
				{
					SavableSingleton<SaveData>.Instance.bukiSaveDataList[num].getBoolInt = 1;
					this.newImageObject.SetActive(true);
				}
				else
				{
					SavableSingleton<SaveData>.Instance.bukiSaveDataList[num].plusAmount += 1;
					this.newImageObject.SetActive(false);
				}
			}
			else if (syurui == 1)
			{
				SoubiMaster sou2 = CommonCanvas.s_CommonCanvas.bouguMasterTable.All[num];
				this.getImageFrame.sprite = CommonCanvas.s_CommonCanvas.starRateFrameList[sou2.StarRate - 1];
				this.getImage.sprite = CommonCanvas.s_CommonCanvas.bouguImageList[sou2.ImageNumber];
				if (Application.systemLanguage == SystemLanguage.Japanese)
				{
					this.getName.text = sou2.Name_ja;
				}
				else if (Application.systemLanguage == SystemLanguage.Korean)
				{
					this.getName.text = sou2.Name_kan;
				}
				else if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional)
				{
					this.getName.text = sou2.Name_chu;
				}
				else
				{
					this.getName.text = sou2.Name_en;
				}
				int a = SavableSingleton<SaveData>.Instance.bouguSaveDataList[num].getBoolInt;
				if (a == 0)
				{
					SavableSingleton<SaveData>.Instance.bouguSaveDataList[num].getBoolInt = 1;
					this.newImageObject.SetActive(true);
				}
				else
				{
					SavableSingleton<SaveData>.Instance.bouguSaveDataList[num].plusAmount += 1;
					this.newImageObject.SetActive(false);
				}
			}
			else if (syurui == 2)
			{
				AkuseMaster akuse = CommonCanvas.s_CommonCanvas.akuseMasterTable.All[num];
				this.getImageFrame.sprite = CommonCanvas.s_CommonCanvas.starRateFrameList[akuse.StarRate - 1];
				this.getImage.sprite = CommonCanvas.s_CommonCanvas.akuseImageList[akuse.ImageNumber];
				if (Application.systemLanguage == SystemLanguage.Japanese)
				{
					this.getName.text = akuse.Name_ja;
				}
				else if (Application.systemLanguage == SystemLanguage.Korean)
				{
					this.getName.text = akuse.Name_kan;
				}
				else if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional)
				{
					this.getName.text = akuse.Name_chu;
				}
				else
				{
					this.getName.text = akuse.Name_en;
				}
				int a = SavableSingleton<SaveData>.Instance.akuseSaveDataList[num].getBoolInt;
				if (a == 0)
				{
					SavableSingleton<SaveData>.Instance.akuseSaveDataList[num].getBoolInt = 1;
					this.newImageObject.SetActive(true);
				}
				else
				{
					SavableSingleton<SaveData>.Instance.akuseSaveDataList[num].plusAmount += 1;
					this.newImageObject.SetActive(false);
				}
			}
			SavableSingleton<SaveData>.Instance.Save();
			this.getObject.SetActive(true);
			this.getSunatokei.gameObject.SetActive(false);
		}
		else
		{
			this.getObject.SetActive(false);
			// With no drop, a rare-flagged fight gives a crystal 30% of the time and any other
			// fight 1.8% of the time.
			if (BattlePanel.s_gekirareBool)
			{
				float per = UnityEngine.Random.Range(0f, 100f);
				if (per <= 30f)
				{
					SavableSingleton<SaveData>.Instance.moneyData.crystal += 1;
					this.getSunatokei.gameObject.SetActive(true);
					SavableSingleton<SaveData>.Instance.Save();
				}
				else
				{
					this.getSunatokei.gameObject.SetActive(false);
				}
			}
			else
			{
				float per2 = UnityEngine.Random.Range(0f, 100f);
				if (per2 <= 1.8f)
				{
					SavableSingleton<SaveData>.Instance.moneyData.crystal += 1;
					this.getSunatokei.gameObject.SetActive(true);
					SavableSingleton<SaveData>.Instance.Save();
				}
				else
				{
					this.getSunatokei.gameObject.SetActive(false);
				}
			}
		}
		base.gameObject.SetActive(true);
	}

	public BattlePanel battlePanel;
	public GameObject getObject;
	public GameObject newImageObject;
	public Image getImage;
	public Image getImageFrame;
	public Text getName;
	public Text disc;
	public GameObject getSunatokei;
}
