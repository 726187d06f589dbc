/*
 * Shows the reward popup after a won fight and writes the reward into SaveData. When the enemy
 * carries a drop, its kind picks one of three master tables and save lists. The item is then shown
 * with its star frame, image and localized name; a first copy is marked new, and a repeat raises
 * plusAmount. Without a drop, a random roll may add one crystal instead, and any change is saved
 * before the popup appears.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BattleWin : MonoBehaviour
{
	/// <summary>
	/// Called from BattlePanel.WaitWin after Win has already saved gold and experience. It reads
	/// the drop fields of battlePanel.bEnemy.
	/// </summary>
	public void Init()
	{
		if (this.battlePanel.bEnemy.isDrop)
		{
			// dropSyurui 0, 1 and 2 select the buki, bougu and akuse tables. Any other value
			// updates nothing but still shows getObject.
			int syurui = this.battlePanel.bEnemy.dropSyurui;
			int number = this.battlePanel.bEnemy.dropNumber;
			if (syurui == 0)
			{
				SoubiMaster sm = CommonCanvas.s_CommonCanvas.bukiMasterTable.All[number];
				// Frames are indexed from StarRate 1, so a 3-star item uses starRateFrameList[2]
				// and StarRate must be at least 1.
				this.getImageFrame.sprite = CommonCanvas.s_CommonCanvas.starRateFrameList[sm.StarRate - 1];
				this.getImage.sprite = CommonCanvas.s_CommonCanvas.bukiImageList[sm.ImageNumber];
				if (Application.systemLanguage == SystemLanguage.Japanese)
				{
					this.getName.text = sm.Name_ja;
				}
				else if (Application.systemLanguage == SystemLanguage.Korean)
				{
					this.getName.text = sm.Name_kan;
				}
				else if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional)
				{
					this.getName.text = sm.Name_chu;
				}
				else
				{
					this.getName.text = sm.Name_en;
				}
				// getBoolInt 0 marks an item not yet obtained. The first drop sets it to 1 and
				// shows the new marker; each repeat adds 1 to plusAmount instead.
				int getBool = SavableSingleton<SaveData>.Instance.bukiSaveDataList[number].getBoolInt;
				if (getBool == 0)
				{
					SavableSingleton<SaveData>.Instance.bukiSaveDataList[number].getBoolInt = 1;
					this.newImageObject.SetActive(true);
				}
				else
				{
					SavableSingleton<SaveData>.Instance.bukiSaveDataList[number].plusAmount += 1;
					this.newImageObject.SetActive(false);
				}
			}
			else if (syurui == 1)
			{
				SoubiMaster sm = CommonCanvas.s_CommonCanvas.bouguMasterTable.All[number];
				this.getImageFrame.sprite = CommonCanvas.s_CommonCanvas.starRateFrameList[sm.StarRate - 1];
				this.getImage.sprite = CommonCanvas.s_CommonCanvas.bouguImageList[sm.ImageNumber];
				if (Application.systemLanguage == SystemLanguage.Japanese)
				{
					this.getName.text = sm.Name_ja;
				}
				else if (Application.systemLanguage == SystemLanguage.Korean)
				{
					this.getName.text = sm.Name_kan;
				}
				else if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional)
				{
					this.getName.text = sm.Name_chu;
				}
				else
				{
					this.getName.text = sm.Name_en;
				}
				int getBool = SavableSingleton<SaveData>.Instance.bouguSaveDataList[number].getBoolInt;
				if (getBool == 0)
				{
					SavableSingleton<SaveData>.Instance.bouguSaveDataList[number].getBoolInt = 1;
					this.newImageObject.SetActive(true);
				}
				else
				{
					SavableSingleton<SaveData>.Instance.bouguSaveDataList[number].plusAmount += 1;
					this.newImageObject.SetActive(false);
				}
			}
			else if (syurui == 2)
			{
				AkuseMaster am = CommonCanvas.s_CommonCanvas.akuseMasterTable.All[number];
				this.getImageFrame.sprite = CommonCanvas.s_CommonCanvas.starRateFrameList[am.StarRate - 1];
				this.getImage.sprite = CommonCanvas.s_CommonCanvas.akuseImageList[am.ImageNumber];
				if (Application.systemLanguage == SystemLanguage.Japanese)
				{
					this.getName.text = am.Name_ja;
				}
				else if (Application.systemLanguage == SystemLanguage.Korean)
				{
					this.getName.text = am.Name_kan;
				}
				else if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional)
				{
					this.getName.text = am.Name_chu;
				}
				else
				{
					this.getName.text = am.Name_en;
				}
				int getBool = SavableSingleton<SaveData>.Instance.akuseSaveDataList[number].getBoolInt;
				if (getBool == 0)
				{
					SavableSingleton<SaveData>.Instance.akuseSaveDataList[number].getBoolInt = 1;
					this.newImageObject.SetActive(true);
				}
				else
				{
					SavableSingleton<SaveData>.Instance.akuseSaveDataList[number].plusAmount += 1;
					this.newImageObject.SetActive(false);
				}
			}
			// One Save covers whichever of the three kinds was updated.
			SavableSingleton<SaveData>.Instance.Save();
			this.getObject.SetActive(true);
			this.getSunatokei.gameObject.SetActive(false);
		}
		else
		{
			this.getObject.SetActive(false);
			if (BattlePanel.s_gekirareBool)
			{
				// The float Random.Range can return 100 itself; per <= 30 gives about a 30% chance
				// here, while normal enemies use 1.8. Save runs only when a crystal is added.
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
				float per = UnityEngine.Random.Range(0f, 100f);
				if (per <= 1.8f)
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
