/*
 * Lists every pet as a PetContent row and runs a confirmation dialog that buys the chosen pet.
 * Init hides the equipment status panel and header, then rebuilds the rows. A row press calls
 * OpenKakuninPanel, which stores the selectPetNumber that DecideButton later charges and assigns.
 * Closing restores the hidden panels and destroys the rows.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PetPanel : PanelParent
{
	public Transform contentParent;

	public PetContent content;

	public GameObject kakuninPanel;

	public Button buyButton;

	public Text kakuninNameText;

	public Text valueText;

	public Text haveGoldText;

	public Text goldText;

	private int count;

	/// <summary>
	/// Set by OpenKakuninPanel and read by DecideButton, so the dialog must open before a purchase
	/// is confirmed.
	/// </summary>
	[HideInInspector]
	public int selectPetNumber;

	public override void Init()
	{
		CommonCanvas.s_CommonCanvas.menuPanel.soubiStatusPanel.gameObject.SetActive(false);
		Header.s_header.gameObject.SetActive(false);
		// Rows from a previous opening are removed before new ones are added, though Destroy only
		// takes effect at the end of the frame.
		this.ChildDestroy();
		this.goldText.text = "GOLD: " + SavableSingleton<SaveData>.Instance.moneyData.gold + " G";
		this.count = CommonCanvas.s_CommonCanvas.petMasterTable.All.Count;
		for (int i = 0; i < this.count; i++)
		{
			PetContent petContent = UnityEngine.Object.Instantiate<PetContent>(this.content);
			petContent.transform.SetParent(this.contentParent);
			petContent.transform.localScale = new Vector3(1f, 1f, 1f);
			petContent.SetPetContent(i);
		}
		SavableSingleton<SaveData>.Instance.Save();
		this.SetParentHeight();
		base.Init();
	}

	public void OpenKakuninPanel(int selectNum)
	{
		// All four language branches do the same work; they differ only in the price label and
		// which name field is shown.
		if (Application.systemLanguage == SystemLanguage.Japanese)
		{
			this.haveGoldText.text = "GOLD: " + SavableSingleton<SaveData>.Instance.moneyData.gold + " G";
			this.selectPetNumber = selectNum;
			int value = CommonCanvas.s_CommonCanvas.petMasterTable.All[this.selectPetNumber].Value;
			// Only a price above current gold disables buying, so a price exactly equal to gold is
			// affordable.
			if (value > SavableSingleton<SaveData>.Instance.moneyData.gold)
			{
				this.buyButton.interactable = false;
			}
			else
			{
				this.buyButton.interactable = true;
			}
			this.valueText.text = "値段: " + value + " G";
			this.kakuninNameText.text = CommonCanvas.s_CommonCanvas.petMasterTable.All[this.selectPetNumber].Name_ja;
		}
		else if (Application.systemLanguage == SystemLanguage.Korean)
		{
			this.haveGoldText.text = "GOLD: " + SavableSingleton<SaveData>.Instance.moneyData.gold + " G";
			this.selectPetNumber = selectNum;
			int value = CommonCanvas.s_CommonCanvas.petMasterTable.All[this.selectPetNumber].Value;
			if (value > SavableSingleton<SaveData>.Instance.moneyData.gold)
			{
				this.buyButton.interactable = false;
			}
			else
			{
				this.buyButton.interactable = true;
			}
			this.valueText.text = "Value: " + value + " G";
			this.kakuninNameText.text = CommonCanvas.s_CommonCanvas.petMasterTable.All[this.selectPetNumber].Name_kan;
		}
		else if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional)
		{
			this.haveGoldText.text = "GOLD: " + SavableSingleton<SaveData>.Instance.moneyData.gold + " G";
			this.selectPetNumber = selectNum;
			int value = CommonCanvas.s_CommonCanvas.petMasterTable.All[this.selectPetNumber].Value;
			if (value > SavableSingleton<SaveData>.Instance.moneyData.gold)
			{
				this.buyButton.interactable = false;
			}
			else
			{
				this.buyButton.interactable = true;
			}
			this.valueText.text = "Value: " + value + " G";
			this.kakuninNameText.text = CommonCanvas.s_CommonCanvas.petMasterTable.All[this.selectPetNumber].Name_chu;
		}
		else
		{
			this.haveGoldText.text = "GOLD: " + SavableSingleton<SaveData>.Instance.moneyData.gold + " G";
			this.selectPetNumber = selectNum;
			int value = CommonCanvas.s_CommonCanvas.petMasterTable.All[this.selectPetNumber].Value;
			if (value > SavableSingleton<SaveData>.Instance.moneyData.gold)
			{
				this.buyButton.interactable = false;
			}
			else
			{
				this.buyButton.interactable = true;
			}
			this.valueText.text = "Value: " + value + " G";
			this.kakuninNameText.text = CommonCanvas.s_CommonCanvas.petMasterTable.All[this.selectPetNumber].Name_en;
		}
		this.kakuninPanel.SetActive(true);
	}

	public void DecideButton()
	{
		SoundManager.Instance.PlaySE(4);
		SavableSingleton<SaveData>.Instance.heroSaveData.petNumber = this.selectPetNumber;
		// Depends on OpenKakuninPanel having disabled the buy button when gold is short; the price
		// is read again from the master table by selectPetNumber.
		SavableSingleton<SaveData>.Instance.moneyData.gold -= CommonCanvas.s_CommonCanvas.petMasterTable.All[this.selectPetNumber].Value;
		SavableSingleton<SaveData>.Instance.Save();
		// Re-initialised so the equipment status panel shows the new pet before SelfClose
		// re-activates it.
		CommonCanvas.s_CommonCanvas.menuPanel.soubiStatusPanel.Init();
		this.kakuninPanel.SetActive(false);
		this.SelfClose();
	}

	public void CloseKakuninPanel()
	{
		SoundManager.Instance.PlaySE(1);
		// Cancelling only hides the dialog; selectPetNumber keeps its value until the next
		// OpenKakuninPanel.
		this.kakuninNameText.text = string.Empty;
		this.kakuninPanel.SetActive(false);
	}

	private void SetParentHeight()
	{
		Vector2 sizeDelta = this.contentParent.GetComponent<RectTransform>().sizeDelta;
		if (this.count <= 6)
		{
			this.contentParent.GetComponent<RectTransform>().sizeDelta = new Vector2(sizeDelta.x, sizeDelta.y);
		}
		else
		{
			// Past six rows, height grows by 90 per row plus 60, so ten pets give 90 * 10 + 60 =
			// 960; six or fewer keep the prefab height.
			this.contentParent.GetComponent<RectTransform>().sizeDelta = new Vector2(sizeDelta.x, 90 * this.count + 60);
		}
	}

	public override void SelfClose()
	{
		CommonCanvas.s_CommonCanvas.menuPanel.soubiStatusPanel.gameObject.SetActive(true);
		Header.s_header.gameObject.SetActive(true);
		base.SelfClose();
		// Rows are destroyed after the base close, so the next Init starts from an empty parent.
		this.ChildDestroy();
	}

	/// <summary>
	/// Destroys every row under contentParent.
	/// </summary>
	private void ChildDestroy()
	{
		foreach (Transform child in this.contentParent.transform)
		{
			UnityEngine.Object.Destroy(child.gameObject);
		}
	}
}
