/*
 * Fills one row of the girl list from the girl master table and the save. A found girl gets her
 * localized name, her bonus text, the first sprite under Hero/<index> and an enabled button. Any
 * other girl gets placeholder text, a grey tint and a disabled button. Tapping an enabled row
 * plays a sound and passes the stored index to GirlPanel.SelectGirl.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the girl list. A girl not yet found is shown masked and cannot be tapped.
/// </summary>
public class GirlContent : MonoBehaviour
{
	public Image thisImage;

	public Button thisButton;

	public Image girlImage;

	public Text girlNameText;

	public Text noText;

	public Text statusText;

	/// <summary>
	/// Index into both girlMasterTable.All and girlSaveDataList, set by SetGirlContent and read
	/// later by PressSelfGirl.
	/// </summary>
	private int listIndex;

	public void SetGirlContent(int index)
	{
		this.listIndex = index;
		GirlMaster girlMaster = CommonCanvas.s_CommonCanvas.girlMasterTable.All[this.listIndex];
		// The shown number is the zero-based index, so the first girl reads No.0.
		this.noText.text = "No." + this.listIndex;
		// getBoolInt is 1 once GirlNPC has found her.
		if (SavableSingleton<SaveData>.Instance.girlSaveDataList[this.listIndex].getBoolInt == 1)
		{
			// Korean and the three Chinese language values each pick their own column; every other
			// language falls back to Name_en.
			if (Application.systemLanguage == SystemLanguage.Japanese)
			{
				this.girlNameText.text = girlMaster.Name_ja;
			}
			else if (Application.systemLanguage == SystemLanguage.Korean)
			{
				this.girlNameText.text = girlMaster.Name_kan;
			}
			else if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional)
			{
				this.girlNameText.text = girlMaster.Name_chu;
			}
			else
			{
				this.girlNameText.text = girlMaster.Name_en;
			}
			this.statusText.text = GirlContent.SetStatusText(girlMaster);
			// Same path GirlPanel.SelectGirl loads for the chosen hero; only the first sprite
			// serves as the list portrait.
			this.girlImage.sprite = Resources.LoadAll<Sprite>("Hero/" + this.listIndex)[0];
			this.thisImage.color = new Color32(255, 255, 255, 255);
			this.thisButton.interactable = true;
		}
		else
		{
			// A tint of 200 on each colour channel marks a girl not yet found; the found branch
			// sets full white instead.
			this.thisImage.color = new Color32(200, 200, 200, 255);
			this.girlNameText.text = "?????";
			this.statusText.text = "???????";
			this.girlImage.sprite = CommonCanvas.s_CommonCanvas.hatenaSprite;
			this.thisButton.interactable = false;
		}
	}

	public void PressSelfGirl()
	{
		SoundManager.Instance.PlaySE(0);
		CommonCanvas.s_CommonCanvas.girlPanel.SelectGirl(this.listIndex);
	}

	/// <summary>
	/// The girl's bonus as AkuseContent.SetAkuseText writes it, e.g. "ATK+10" or "HP+5%UP".
	/// </summary>
	public static string SetStatusText(GirlMaster g)
	{
		string label = string.Empty;
		string suffix = string.Empty;
		// Example: SelectStatus 0, SelectAdd 1 and Amount 5 give "HP+5%UP"; with SelectAdd 0 the
		// result is "HP+5".
		if (g.SelectAdd == 0)
		{
			suffix = string.Empty;
		}
		else
		{
			suffix = "%UP";
		}
		if (g.SelectStatus == 0)
		{
			label = "HP+";
		}
		else if (g.SelectStatus == 1)
		{
			label = "ATK+";
		}
		else if (g.SelectStatus == 2)
		{
			label = "DEF+";
		}
		else if (g.SelectStatus == 3)
		{
			label = "SPD+";
		}
		else if (g.SelectStatus == 4)
		{
			// A SelectStatus outside 0–4 leaves the label empty, so only the amount and suffix
			// come back.
			label = "LUCK+";
		}
		return label + g.Amount + suffix;
	}
}
