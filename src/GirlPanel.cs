using UnityEngine;

/// <summary>
/// Hero girl chooser. It rebuilds one GirlContent row per table entry each time it opens; a girl
/// already found can be chosen as the hero.
/// </summary>
public class GirlPanel : PanelParent
{
	public Transform contentParent;

	public GirlContent content;

	private int count;

	public override void Init()
	{
		// Old rows are destroyed at the end of the frame, after the new ones are added.
		this.ChildDestroy();
		this.count = CommonCanvas.s_CommonCanvas.girlMasterTable.All.Count;
		for (int i = 0; i < this.count; i++)
		{
			GirlContent girlContent = UnityEngine.Object.Instantiate<GirlContent>(this.content);
			girlContent.transform.SetParent(this.contentParent);
			girlContent.transform.localScale = new Vector3(1f, 1f, 1f);
			girlContent.SetGirlContent(i);
		}
		this.SetParentHeight();
		base.Init();
	}

	/// <summary>
	/// Makes girl selectNum the hero: saved, her sprites loaded into nowGirlImageList (CommonCanvas
	/// loads them only on waking), the hero's walk sprites and stats taken again.
	/// </summary>
	public void SelectGirl(int selectNum)
	{
		SavableSingleton<SaveData>.Instance.heroSaveData.girlNumber = selectNum;
		SavableSingleton<SaveData>.Instance.Save();
		CommonCanvas.s_CommonCanvas.nowGirlImageList = Resources.LoadAll<Sprite>("Hero/" + selectNum);
		Hero.s_hero.touchPoint.SetHeroImage();
		// The girl's bonus is part of the hero's stats.
		Hero.s_hero.status.HeroStatusInit();
		this.SelfClose();
	}

	/// <summary>
	/// Rows are 90 units each plus 60 margin above 6 girls, as in the pet list.
	/// </summary>
	private void SetParentHeight()
	{
		Vector2 sizeDelta = this.contentParent.GetComponent<RectTransform>().sizeDelta;
		if (this.count > 6)
		{
			this.contentParent.GetComponent<RectTransform>().sizeDelta = new Vector2(sizeDelta.x, 90 * this.count + 60);
		}
	}

	public override void SelfClose()
	{
		base.SelfClose();
		this.ChildDestroy();
	}

	private void ChildDestroy()
	{
		foreach (Transform child in this.contentParent.transform)
		{
			UnityEngine.Object.Destroy(child.gameObject);
		}
	}
}
