/*
 * Refreshes the header's money text whenever the shop closes.
 */
using UnityEngine;

public class ShopPanel : PanelParent
{
	public override void Init()
	{
		base.Init();
	}

	public override void SelfClose()
	{
		Header.s_header.SetMoneyText();
		base.SelfClose();
	}
}
