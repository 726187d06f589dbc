/*
 * Drives one row of the akuse list. SetAkuseContent reads the master entry and save slot for an
 * index, and SetCommon paints the row in one of three states: owned, hidden, or priced. A press
 * either opens the buy panel or equips the row into the box AkusePanel is editing. The equipped
 * row is recorded in AkusePanel's static per-box array so that the row held earlier in that box
 * can be reset. SetAkuseText builds the effect label, and other screens can call it too.
 */
using UnityEngine;
using UnityEngine.UI;

public class AkuseContent : MonoBehaviour
{
	public Image thisImage;

	public Button thisButton;

	public Image akuseImage;

	public Image akuseFrame;

	public Text plusAmountText;

	public Outline outLine;

	public Text statusNameText;

	public Text amountText;

	public Text valueText;

	public Text noText;

	/// <summary>
	/// Index into both the master table and akuseSaveDataList, set by SetAkuseContent and reused by
	/// the press handlers.
	/// </summary>
	private int listIndex;

	/// <summary>
	/// Copy of the save slot's getBoolInt taken when the row is built; 1 means owned.
	/// </summary>
	private int isGotNumber;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void SetAkuseContent(int index)
	{
		this.noText.text = "No." + index;
		this.listIndex = index;
		AkuseMaster akuseMaster = CommonCanvas.s_CommonCanvas.akuseMasterTable.All[this.listIndex];
		this.akuseImage.sprite = CommonCanvas.s_CommonCanvas.akuseImageList[akuseMaster.ImageNumber];
		int plusAmount = SavableSingleton<SaveData>.Instance.akuseSaveDataList[this.listIndex].plusAmount;
		this.isGotNumber = SavableSingleton<SaveData>.Instance.akuseSaveDataList[this.listIndex].getBoolInt;
		this.SetCommon(akuseMaster, plusAmount);
	}

	private void SetCommon(AkuseMaster b, int pAmount)
	{
		// The outline marks the row equipped in the current box; each repaint clears it and only
		// UsingAkuse turns it back on.
		this.outLine.enabled = false;
		if (this.isGotNumber == 1)
		{
			if (pAmount != 0)
			{
				this.plusAmountText.gameObject.SetActive(true);
				this.plusAmountText.text = "+" + pAmount;
			}
			else
			{
				this.plusAmountText.gameObject.SetActive(false);
				this.plusAmountText.text = string.Empty;
			}
			if (Application.systemLanguage == SystemLanguage.Japanese)
			{
				this.statusNameText.text = b.Name_ja;
			}
			else if (Application.systemLanguage == SystemLanguage.Korean)
			{
				this.statusNameText.text = b.Name_kan;
			}
			else if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional)
			{
				this.statusNameText.text = b.Name_chu;
			}
			else
			{
				this.statusNameText.text = b.Name_en;
			}
			this.valueText.gameObject.SetActive(false);
			this.amountText.text = AkuseContent.SetAkuseText(b);
			this.thisImage.color = new Color32(255, 255, 255, 255);
			this.thisButton.interactable = true;
		}
		else if (b.Value < 0)
		{
			// Unowned with a negative Value: shown as an unknown, unpressable placeholder with the
			// hatena sprite.
			this.statusNameText.text = "?????";
			this.plusAmountText.gameObject.SetActive(false);
			this.amountText.text = "?????";
			this.valueText.gameObject.SetActive(false);
			this.akuseImage.sprite = CommonCanvas.s_CommonCanvas.hatenaSprite;
			this.thisImage.color = new Color32(40, 40, 40, 255);
			this.thisButton.interactable = false;
		}
		else
		{
			// Unowned with a price: name, effect and gold price are shown on a grey tint, and the
			// button stays pressable so PressSelfAkuse can open the buy panel.
			if (Application.systemLanguage == SystemLanguage.Japanese)
			{
				this.statusNameText.text = b.Name_ja;
			}
			else if (Application.systemLanguage == SystemLanguage.Korean)
			{
				this.statusNameText.text = b.Name_kan;
			}
			else if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional)
			{
				this.statusNameText.text = b.Name_chu;
			}
			else
			{
				this.statusNameText.text = b.Name_en;
			}
			this.plusAmountText.gameObject.SetActive(false);
			this.amountText.text = AkuseContent.SetAkuseText(b);
			this.valueText.gameObject.SetActive(true);
			this.valueText.text = b.Value + " G";
			this.thisImage.color = new Color32(100, 100, 100, 255);
			this.thisButton.interactable = true;
		}
		// StarRate is 1-based: StarRate 1 picks starRateFrameList[0], so it must be at least 1 and
		// no larger than the list's count.
		this.akuseFrame.sprite = CommonCanvas.s_CommonCanvas.starRateFrameList[b.StarRate - 1];
	}

	public void PressSelfAkuse()
	{
		SoundManager.Instance.PlaySE(0);
		// Ownership is read from the save here rather than from isGotNumber, so a purchase made
		// after the row was built is seen.
		if (SavableSingleton<SaveData>.Instance.akuseSaveDataList[this.listIndex].getBoolInt == 0)
		{
			CommonCanvas.s_CommonCanvas.soubiBuyPanel.Init(2, this.listIndex);
		}
		else
		{
			int akuseBoxNumber = CommonCanvas.s_CommonCanvas.menuPanel.soubiStatusPanel.akusePanel.akuseBoxNumber;
			// Un-highlights the row last equipped into this box before this one takes over; the
			// slot is null when nothing was equipped there since the panel opened, and
			// akuseBoxNumber must be 0 to 4.
			if (AkusePanel.s_beforeAkuseContentList[akuseBoxNumber] != null)
			{
				AkusePanel.s_beforeAkuseContentList[akuseBoxNumber].ResetSoubi();
			}
			this.UsingAkuse();
		}
	}

	public void OtherBoxAkuse()
	{
		// Marks a row equipped in a different box: green and unpressable, but without the outline
		// that UsingAkuse adds.
		this.thisButton.interactable = false;
		this.thisImage.color = new Color32(0, 255, 65, 255);
	}

	private void UsingAkuse()
	{
		this.thisImage.color = new Color32(0, 255, 65, 255);
		this.thisButton.interactable = false;
		this.outLine.enabled = true;
		// The equip choice is written to the hero save and persisted before this row is recorded
		// as the box's current holder.
		SavableSingleton<SaveData>.Instance.heroSaveData.setAkuseNumberList[CommonCanvas.s_CommonCanvas.menuPanel.soubiStatusPanel.akusePanel.akuseBoxNumber] = this.listIndex;
		SavableSingleton<SaveData>.Instance.Save();
		AkusePanel.s_beforeAkuseContentList[CommonCanvas.s_CommonCanvas.menuPanel.soubiStatusPanel.akusePanel.akuseBoxNumber] = this;
	}

	private void ResetSoubi()
	{
		// Restores the owned, pressable look; the save's equip list is left unchanged.
		this.outLine.enabled = false;
		this.thisImage.color = new Color32(255, 255, 255, 255);
		this.thisButton.interactable = true;
	}

	public static string SetAkuseText(AkuseMaster a)
	{
		string label = string.Empty;
		string suffix = string.Empty;
		// SelectAkuse picks the effect kind: 0 is one stat chosen by SelectStatus, then 1 all, 2
		// exp, 3 gold and 4 days. For 0 to 3, a nonzero SelectAdd appends %UP, and other values
		// leave label or suffix empty.
		if (a.SelectAkuse == 0)
		{
			if (a.SelectAdd == 0)
			{
				suffix = string.Empty;
			}
			else
			{
				suffix = "%UP";
			}
			if (a.SelectStatus == 0)
			{
				label = "HP+";
			}
			else if (a.SelectStatus == 1)
			{
				label = "ATK+";
			}
			else if (a.SelectStatus == 2)
			{
				label = "DEF+";
			}
			else if (a.SelectStatus == 3)
			{
				label = "SPD+";
			}
			else if (a.SelectStatus == 4)
			{
				label = "LUCK+";
			}
		}
		else if (a.SelectAkuse == 1)
		{
			if (a.SelectAdd == 0)
			{
				suffix = string.Empty;
			}
			else
			{
				suffix = "%UP";
			}
			label = "ALL+";
		}
		else if (a.SelectAkuse == 2)
		{
			if (a.SelectAdd == 0)
			{
				suffix = string.Empty;
			}
			else
			{
				suffix = "%UP";
			}
			label = "EXP+";
		}
		else if (a.SelectAkuse == 3)
		{
			if (a.SelectAdd == 0)
			{
				suffix = string.Empty;
			}
			else
			{
				suffix = "%UP";
			}
			label = "G +";
		}
		else if (a.SelectAkuse == 4)
		{
			if (Application.systemLanguage == SystemLanguage.Japanese)
			{
				label = "余命";
				suffix = "日UP";
			}
			else if (Application.systemLanguage == SystemLanguage.Korean)
			{
				label = "+";
				suffix = "수명";
			}
			else if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional)
			{
				label = "+";
				suffix = "寿命";
			}
			else
			{
				label = "+";
				suffix = "Day";
			}
		}
		// Integer arithmetic, with the save slot found by SortIndex: Amount 20 and plusAmount 0
		// give 20 + 20*1/10 = 22, plusAmount 2 gives 20 + 60/10 = 26, and Amount 5 gives 5 + 5/10
		// = 5.
		int amount = a.Amount + a.Amount * (1 + SavableSingleton<SaveData>.Instance.akuseSaveDataList[a.SortIndex].plusAmount) / 10;
		// For example, SelectAkuse 0, SelectStatus 1, SelectAdd 1 and amount 22 yield ATK+22%UP.
		return label + amount + suffix;
	}
}
