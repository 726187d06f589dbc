/*
 * Main menu panel that gates the isekai button on max level and forwards presses to the status and
 * equipment panels.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuPanel : PanelParent
{
	public StatusPanel statusPanel;

	public SoubiStatusPanel soubiStatusPanel;

	public Button isekaiButton;

	public Button shopButton;

	public Text limitText;

	public override void Init()
	{
		// Unlocks at maxLevel 300 or above; below that, limitText is shown instead.
		if (SavableSingleton<SaveData>.Instance.playerSaveData.maxLevel >= 300)
		{
			this.isekaiButton.interactable = true;
			this.limitText.gameObject.SetActive(false);
		}
		else
		{
			this.isekaiButton.interactable = false;
			this.limitText.gameObject.SetActive(true);
		}
		IPCheck.CheckIP(this.shopButton.gameObject);
		base.Init();
	}

	public override void SelfClose()
	{
		base.SelfClose();
		// Cleared after the base close so other code sees no panel open.
		CommonCanvas.isSomeThingPanelOpen = false;
	}

	public void OpenStatusPanel()
	{
		SoundManager.Instance.PlaySE(0);
		this.statusPanel.Init();
	}

	public void OpenSoubiStatusPanel()
	{
		SoundManager.Instance.PlaySE(0);
		this.soubiStatusPanel.Init();
	}
}
