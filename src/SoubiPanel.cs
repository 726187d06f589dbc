/*
 * Lists every weapon or armor in its master table, using SoubiContent rows already placed under
 * contentParent. The first BukiInit or BouguInit keeps as many children as the table has rows,
 * destroys the rest and caches the kept rows. Every call then rebinds each row, re-applies the
 * equipped row, shows gold, saves and sizes the scroll content. Closing the panel returns to a
 * refreshed status panel.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class SoubiPanel : PanelParent {
	public Transform 		contentParent;
	public SoubiContent 	content;
	public Text 			goldText;
	/// <summary>
	/// These statics are shared by every SoubiPanel and hold the row currently shown as equipped,
	/// so SoubiContent can clear it before equipping another.
	/// </summary>
	public static SoubiContent s_beforeBukiContent;
	public static SoubiContent s_beforeBouguContent;
	private int count;
	private List<SoubiContent> bukiList;
	private List<SoubiContent> bouguList;
	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}
	public void BukiInit(){
		CommonCanvas.s_CommonCanvas.menuPanel.soubiStatusPanel.gameObject.SetActive (false);
		Header.s_header.gameObject.SetActive (false);
		// The row list is built only once per panel; later calls reuse the cached rows.
		if (bukiList == null) {
			int instantiatedCount = 0;
			bukiList = new List<SoubiContent> ();

			foreach (Transform child in contentParent.transform) {
				if (instantiatedCount < CommonCanvas.s_CommonCanvas.bukiMasterTable.All.Count) {
					bukiList.Add (child.GetComponent<SoubiContent> ());
				} else {
					Destroy (child.gameObject);
				}
				instantiatedCount++;
			}
		}

		for (int i = 0; i < bukiList.Count; i++) {
			bukiList [i].SetBukiContent (i);
			// Re-pressing the equipped row restores its highlight; if that item is not owned, this
			// opens the buy dialog instead.
			if (i == SavableSingleton<SaveData>.Instance.heroSaveData.buki_number) {
				bukiList[i].PressSelfBuki ();
			}
		}
		goldText.text ="GOLD: "+ SavableSingleton<SaveData>.Instance.moneyData.gold.ToString () +" G";
		SavableSingleton<SaveData>.Instance.Save ();
		//武器の数をカウントして、リストの高さを決める。
		count = CommonCanvas.s_CommonCanvas.bukiMasterTable.All.Count;
		SetParentHeight ();
		base.Init ();
	}
	public void BouguInit(){
		CommonCanvas.s_CommonCanvas.menuPanel.soubiStatusPanel.gameObject.SetActive (false);
		Header.s_header.gameObject.SetActive (false);
		if (bouguList == null) {
			int instantiatedCount = 0;
			bouguList = new List<SoubiContent> ();

			foreach (Transform child in contentParent.transform) {
				if (instantiatedCount < CommonCanvas.s_CommonCanvas.bouguMasterTable.All.Count) {
					bouguList.Add (child.GetComponent<SoubiContent> ());
				} else {
					Destroy (child.gameObject);
				}
				instantiatedCount++;
			}
		}

		for (int i = 0; i < bouguList.Count; i++) {
			bouguList [i].SetBouguContent (i);
			if (i == SavableSingleton<SaveData>.Instance.heroSaveData.bougu_number) {
				bouguList [i].PressSelfBougu ();
			}
		}
		goldText.text ="GOLD: "+ SavableSingleton<SaveData>.Instance.moneyData.gold.ToString () +" G";
		SavableSingleton<SaveData>.Instance.Save ();
		//防具の数をカウントして、リストの高さを決める。
		count =CommonCanvas.s_CommonCanvas.bouguMasterTable.All.Count;
		SetParentHeight ();
		base.Init ();
	}
	private void SetParentHeight(){
        Vector2 thisSize = contentParent.GetComponent<RectTransform>().sizeDelta;
		// Up to seven rows keep the designed height; beyond that each row takes 90 units plus 60
		// extra, so 12 rows give 90*12+60 = 1140.
		if (count <= 7) {
            contentParent.GetComponent<RectTransform>().sizeDelta = new Vector2(thisSize.x, thisSize.y);
		} else {
            contentParent.GetComponent<RectTransform>().sizeDelta = new Vector2(thisSize.x, 90 * count + 60);
		}
	}
	public override void SelfClose(){
		Header.s_header.gameObject.SetActive (true);
		// Re-initialising the status panel refreshes its summary with the equipment just chosen.
		CommonCanvas.s_CommonCanvas.menuPanel.soubiStatusPanel.Init ();
		base.SelfClose ();
	}
}
