/*
 * Fills one pet list row from the master table and passes a press, with the row's index, to
 * PetPanel's confirmation dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class PetContent : MonoBehaviour
{
	public Image thisImage;

	public Button thisButton;

	public Image petImage;

	public Image moneyImage;

	public Text petNameText;

	public Text noText;

	public Text statusText;

	public Text valueText;

	private int listIndex;

	private int isGotNumber;

	public void SetPetContent(int index)
	{
		this.listIndex = index;
		PetMaster petMaster = CommonCanvas.s_CommonCanvas.petMasterTable.All[this.listIndex];
		this.noText.text = "No." + this.listIndex;
		// A pet is shown once the player's best level reaches OpenLevel; OpenLevel 50 with
		// maxLevel 50 already shows it.
		if (petMaster.OpenLevel <= SavableSingleton<SaveData>.Instance.playerSaveData.maxLevel)
		{
			this.thisImage.color = new Color32(255, 255, 255, 255);
			if (Application.systemLanguage == SystemLanguage.Japanese)
			{
				this.petNameText.text = petMaster.Name_ja;
			}
			else if (Application.systemLanguage == SystemLanguage.Korean)
			{
				this.petNameText.text = petMaster.Name_kan;
			}
			else if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional)
			{
				this.petNameText.text = petMaster.Name_chu;
			}
			else
			{
				this.petNameText.text = petMaster.Name_en;
			}
			this.statusText.text = "ATK: " + petMaster.RateAtk + "%  SPD: " + petMaster.Speed + "s";
			// Loaded by path from Resources each time a row is built, from a folder named by
			// ImageString.
			this.petImage.sprite = Resources.Load<Sprite>("Pet/" + petMaster.ImageString + "/wait");
			this.valueText.text = petMaster.Value + "G";
			this.thisButton.interactable = true;
		}
		else
		{
			// Locked rows are greyed, masked with ?????, and cannot be pressed, so PressSelfPet
			// only runs for unlocked pets.
			this.thisImage.color = new Color32(200, 200, 200, 255);
			this.petNameText.text = "?????";
			this.statusText.text = "???????";
			this.valueText.text = "?????";
			this.petImage.sprite = CommonCanvas.s_CommonCanvas.hatenaSprite;
			this.thisButton.interactable = false;
		}
	}

	public void PressSelfPet()
	{
		SoundManager.Instance.PlaySE(0);
		CommonCanvas.s_CommonCanvas.petPanel.OpenKakuninPanel(this.listIndex);
	}
}
