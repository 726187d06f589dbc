/*
 * One-time pickup NPC keyed by indexNumber, shown by Start only while that plusEndCountList slot
 * is 0. The first contact sets the slot, raises plusEndCount, saves, shows a localized gain
 * message and refreshes the header's end count. Later contacts show a localized caution line.
 */
using UnityEngine;
using UnityEngine.UI;

public class YomeiNPC : NPC {

	[SerializeField]
	int indexNumber;

	[Multiline]
	[SerializeField]
	string[] getTalkList;

	[SerializeField]
	float syutugenRate = 100f;

	void Start() {
		
		// Runs after base.Awake, so this saved-slot check overrides the tojyoEventRank visibility.
		if(SavableSingleton<SaveData>.Instance.plusEndCountList[indexNumber] == 0) {
			gameObject.SetActive(true);
			boolInt = 0;
		} else {
			gameObject.SetActive(false);
			boolInt = 1;
		}

	}

	public override void HitedHero() {

		// boolInt mirrors the saved slot so plusEndCount rises once per pickup.
		if(boolInt == 0) {
			boolInt = 1;
			SavableSingleton<SaveData>.Instance.plusEndCountList[indexNumber] = 1;
			SavableSingleton<SaveData>.Instance.plusEndCount++;
			SavableSingleton<SaveData>.Instance.Save();

			string getTalk = "＜余命獲得＞\n" +
								"<color=orange></color>" +
									"永久余命が1日増えました。";

			if(Application.systemLanguage == SystemLanguage.Japanese) {
				//talkListの初期化
				if(getTalkList.Length <= 0) {
					getTalkList = null;
				}
			} else if(Application.systemLanguage == SystemLanguage.Korean) {
				getTalk = "<여명 획득>\n수명이 하루 성장했습니다.";
				getTalkList = null;
			} else if(Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional || Application.systemLanguage == SystemLanguage.Chinese) {
				getTalk = "<预期寿命收购>\n预期寿命增长了一天。";
				getTalkList = null;	
			} else {
				getTalk = "<Life expectancy acquisition>\nLife expectancy grew day.";
				getTalkList = null;	
			}

			CommonCanvas.s_CommonCanvas.textPanel.ShowText(getTalkList,getTalk);
			Header.s_header.SetEndCountText();
		} else {
			if(Application.systemLanguage == SystemLanguage.Japanese) {
				CommonCanvas.s_CommonCanvas.textPanel.ShowText(normalTalkList);
			} else if(Application.systemLanguage == SystemLanguage.Korean) {
				// Overwrites the first normal line in place, so it needs at least one entry and
				// the change persists.
				normalTalkList[0] = "조심하십시오.";
				CommonCanvas.s_CommonCanvas.textPanel.ShowText(normalTalkList);
			} else if(Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional || Application.systemLanguage == SystemLanguage.Chinese) {
				normalTalkList[0] = "请注意。";
				CommonCanvas.s_CommonCanvas.textPanel.ShowText(normalTalkList);
			} else {
				normalTalkList[0] = "Please be careful.";
				CommonCanvas.s_CommonCanvas.textPanel.ShowText(normalTalkList);
			}
		}

	}

}
