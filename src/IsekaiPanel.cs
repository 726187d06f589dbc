/*
 * Spends crystal or gold on a flat gold grant or on gatya draws of 1 or 10. Each purchase deducts
 * its cost, disables every button and saves. Half a second later, CheckButton re-enables the
 * buttons the balances still cover and refreshes the header money and plus-amount data.
 */
using UnityEngine;
using UnityEngine.UI;

public class IsekaiPanel : PanelParent
{
	public int goldButtonCost;

	public int rareButtonCost;

	public int rare10ButtonCost;

	public int normalButtonCost;

	public int normal10ButtonCost;

	public Button goldGetButton;

	public Button rareButton;

	public Button rare10Button;

	public Button normalButton;

	public Button normal10Button;

	public GatyaPanel gatyaPanel;

	public GameObject goldGetEffect;

	public override void Init()
	{
		CommonCanvas.s_CommonCanvas.menuPanel.gameObject.SetActive(false);
		this.CheckButton();
		base.Init();
	}

	public void PressGoldButton()
	{
		SoundManager.Instance.PlaySE(4);
		SavableSingleton<SaveData>.Instance.moneyData.crystal -= this.goldButtonCost;
		// Grants a flat 250000 gold, shown through goldGetEffect.
		SavableSingleton<SaveData>.Instance.moneyData.gold += 250000;
		this.goldGetEffect.SetActive(true);
		this.SetDisableButton();
	}

	public void PressRareButton()
	{
		SoundManager.Instance.PlaySE(6);
		SavableSingleton<SaveData>.Instance.moneyData.crystal -= this.rareButtonCost;
		// The first argument is the draw count, and true marks the crystal-paid draws.
		this.gatyaPanel.GatyaPanelInit(1, true);
		this.SetDisableButton();
	}

	public void PressRare10Button()
	{
		SoundManager.Instance.PlaySE(6);
		SavableSingleton<SaveData>.Instance.moneyData.crystal -= this.rare10ButtonCost;
		this.gatyaPanel.GatyaPanelInit(10, true);
		this.SetDisableButton();
	}

	public void PressNormalButton()
	{
		SavableSingleton<SaveData>.Instance.moneyData.gold -= this.normalButtonCost;
		this.gatyaPanel.GatyaPanelInit(1, false);
		this.SetDisableButton();
	}

	public void PressNormal10Button()
	{
		SavableSingleton<SaveData>.Instance.moneyData.gold -= this.normal10ButtonCost;
		this.gatyaPanel.GatyaPanelInit(10, false);
		this.SetDisableButton();
	}

	public override void SelfClose()
	{
		CommonCanvas.s_CommonCanvas.menuPanel.gameObject.SetActive(true);
		base.SelfClose();
	}

	private void SetDisableButton()
	{
		this.rare10Button.interactable = false;
		this.goldGetButton.interactable = false;
		this.rareButton.interactable = false;
		this.normalButton.interactable = false;
		this.normal10Button.interactable = false;
		SavableSingleton<SaveData>.Instance.Save();
		// Invoke finds CheckButton by its name string, so renaming it stops the re-enable; during
		// the 0.5 s gap every button stays disabled.
		base.Invoke("CheckButton", 0.5f);
	}

	private void CheckButton()
	{
		// goldGetButton and rareButton share the rareButtonCost threshold, and crystal at or above
		// rare10ButtonCost enables all three. With rare 50, rare10 500 and crystal 120, only
		// rare10 is disabled.
		if (SavableSingleton<SaveData>.Instance.moneyData.crystal < this.rare10ButtonCost)
		{
			this.rare10Button.interactable = false;
			if (SavableSingleton<SaveData>.Instance.moneyData.crystal < this.rareButtonCost)
			{
				this.goldGetButton.interactable = false;
				this.rareButton.interactable = false;
			}
			else
			{
				this.goldGetButton.interactable = true;
				this.rareButton.interactable = true;
			}
		}
		else
		{
			this.rare10Button.interactable = true;
			this.goldGetButton.interactable = true;
			this.rareButton.interactable = true;
		}
		if (SavableSingleton<SaveData>.Instance.moneyData.gold < this.normalButtonCost)
		{
			this.normalButton.interactable = false;
		}
		else
		{
			this.normalButton.interactable = true;
		}
		if (SavableSingleton<SaveData>.Instance.moneyData.gold < this.normal10ButtonCost)
		{
			this.normal10Button.interactable = false;
		}
		else
		{
			this.normal10Button.interactable = true;
		}
		Header.s_header.SetMoneyText();
		CommonCanvas.s_CommonCanvas.CalcPlusAmountData();
	}
}
