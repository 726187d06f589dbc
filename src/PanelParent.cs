/*
 * Base for panels. Init plays sound 0, shows the panel and sets the shared open flag, while
 * SelfClose plays sound 1 and hides the panel without clearing that flag.
 */
using UnityEngine;

public class PanelParent : MonoBehaviour
{
	public virtual void Init() //戦闘画面を出す時はこっち
	{
		SoundManager.Instance.PlaySE(0);
		gameObject.SetActive(true);
		CommonCanvas.isSomeThingPanelOpen = true;
	}
	
	public virtual void SelfClose() //戦闘画面を消去する時はこっち
	{
		SoundManager.Instance.PlaySE(1);
		gameObject.SetActive(false);
	}
}
