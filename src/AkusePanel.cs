/*
 * Builds the akuse selection list for one equip box and restores which rows are equipped there or
 * elsewhere. On close it refreshes the ability totals and the equip status panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AkusePanel : PanelParent
{
	public Transform contentParent;

	public AkuseContent content;

	public Text goldText;

	public static AkuseContent[] s_beforeAkuseContentList;

	private int count;

	[HideInInspector]
	public int akuseBoxNumber;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void AkusePanelInit(int boxNumber)
	{
		CommonCanvas.s_CommonCanvas.menuPanel.soubiStatusPanel.gameObject.SetActive(false);
		Header.s_header.gameObject.SetActive(false);
		this.ChildDestroy();
		this.goldText.text = "GOLD: " + SavableSingleton<SaveData>.Instance.moneyData.gold + " G";
		// A fresh per-box record is made on each opening, so ResetSoubi only reaches rows of this
		// list; its five slots bound the valid box numbers.
		AkusePanel.s_beforeAkuseContentList = new AkuseContent[5];
		this.akuseBoxNumber = boxNumber;
		this.count = CommonCanvas.s_CommonCanvas.akuseMasterTable.All.Count;
		for (int i = 0; i < this.count; i++)
		{
			AkuseContent akuseContent = UnityEngine.Object.Instantiate<AkuseContent>(this.content);
			akuseContent.transform.SetParent(this.contentParent);
			akuseContent.transform.localScale = new Vector3(1f, 1f, 1f);
			akuseContent.SetAkuseContent(i);
			// Rows equipped in the box being edited go through PressSelfAkuse, which re-saves the
			// equip and highlights them; rows equipped in another box are only marked.
			for (int j = 0; j < SavableSingleton<SaveData>.Instance.heroSaveData.setAkuseNumberList.Length; j++)
			{
				if (i == SavableSingleton<SaveData>.Instance.heroSaveData.setAkuseNumberList[j])
				{
					if (j == this.akuseBoxNumber)
					{
						akuseContent.PressSelfAkuse();
					}
					else
					{
						akuseContent.OtherBoxAkuse();
					}
				}
			}
		}
		SavableSingleton<SaveData>.Instance.Save();
		this.SetParentHeight();
		base.Init();
	}

	private void SetParentHeight()
	{
		Vector2 sizeDelta = this.contentParent.GetComponent<RectTransform>().sizeDelta;
		if (this.count <= 9)
		{
			this.contentParent.GetComponent<RectTransform>().sizeDelta = new Vector2(sizeDelta.x, sizeDelta.y);
		}
		else
		{
			// Integer division: 10 rows give 130 * (3 + 1) + 60 = 580, while nine or fewer keep
			// the prefab's height.
			this.contentParent.GetComponent<RectTransform>().sizeDelta = new Vector2(sizeDelta.x, 130 * (this.count / 3 + 1) + 60);
		}
	}

	public override void SelfClose()
	{
		Header.s_header.gameObject.SetActive(true);
		CommonCanvas.s_CommonCanvas.akuseAbility.SetAkuseAbility();
		CommonCanvas.s_CommonCanvas.menuPanel.soubiStatusPanel.Init();
		base.SelfClose();
		this.ChildDestroy();
	}

	private void ChildDestroy()
	{
		// Destroy is deferred to the end of the frame, so old rows still exist briefly after Init
		// rebuilds the list.
		foreach (Transform child in this.contentParent.transform)
		{
			UnityEngine.Object.Destroy(child.gameObject);
		}
	}
}
