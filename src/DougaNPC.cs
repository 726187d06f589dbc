/*
 * NPC that, on contact, opens the TengokuCanvas douga panel when the saved dougaGetDate differs
 * from today's date string and dougaGetBoolInt is 0. Otherwise it shows the normal talk list for
 * the system language.
 */
using UnityEngine;
using System;

public class DougaNPC : NPC {

	public override void HitedHero() {

		// DateTime.Today has no time part, so the check changes once per calendar day; its string
		// form follows the current culture.
		DateTime saveTime = DateTime.Today;
		if(SavableSingleton<SaveData>.Instance.dougaGetDate != saveTime.ToString() && SavableSingleton<SaveData>.Instance.dougaGetBoolInt == 0) {
			FindObjectOfType<TengokuCanvas>().OpenDougaPanel();
		} else {
			if(Application.systemLanguage == SystemLanguage.Japanese) {
				CommonCanvas.s_CommonCanvas.textPanel.ShowText(normalTalkList);
			} else if(Application.systemLanguage == SystemLanguage.Korean) {
				CommonCanvas.s_CommonCanvas.textPanel.ShowText(kanNormalList);
			} else if(Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional || Application.systemLanguage == SystemLanguage.Chinese) {
				CommonCanvas.s_CommonCanvas.textPanel.ShowText(chuNormalList);
			} else {
				CommonCanvas.s_CommonCanvas.textPanel.ShowText(engNormalList);
			}
		}
	}

}
