using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Talk window for NPCs. The head line, when given, shows first, then each line of the list, one
/// per tap; the tap after the last one closes the panel and lets the hero walk again.
/// </summary>
public class TextPanel : PanelParent {

	public Text talkText;

	private List<string> pageList = new List<string>();
	private int pageNumber;

	public void ShowText(string[] lines) {
		ShowText(lines, null);
	}

	public void ShowText(string[] lines, string head) {
		pageList.Clear();
		if (head != null) {
			pageList.Add(head);
		}
		//リストがnullの時は見出しだけ
		if (lines != null) {
			pageList.AddRange(lines);
		}
		pageNumber = 0;
		talkText.text = pageList.Count > 0 ? pageList[0] : string.Empty;
		base.Init();
	}

	//パネルをタップした時
	public void PressNextButton() {
		pageNumber++;
		if (pageNumber < pageList.Count) {
			talkText.text = pageList[pageNumber];
		} else {
			SelfClose();
		}
	}

	public override void SelfClose() {
		base.SelfClose();
		CommonCanvas.isSomeThingPanelOpen = false;
	}
}
