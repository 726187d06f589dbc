/*
 * NPC that gates TengokuCanvas's enemy hero panel. On contact it needs a saved maxLevel of at
 * least TAISEN_LEVEL, a taisenBoolInt of 0 and TengokuCanvas.isGotDataBoolInt equal to 1. If the
 * data flag fails it shows a localized failure line. A nonzero taisenBoolInt shows the normal talk
 * list, and a low level shows a message naming the required level.
 */
using UnityEngine;

public class TaisenNPC : NPC {

	private const int TAISEN_LEVEL = 1000;

	/// <summary>
	/// Japanese default; other languages overwrite entry 0 on contact, and the change stays for
	/// later contacts.
	/// </summary>
	private string[] notGetDataTextList = new string[1]{
		"ふむ....。対戦はできないな。\n" +
			"冥界との通信がうまくいってないようだ。\n" +
			"少ししてからもう一度来てみてくれ。"
	};
	/// <summary>
	/// Rebuilt on each low-level contact so the text embeds TAISEN_LEVEL.
	/// </summary>
	private string[] notLevelTextList;

	//TengokuCanvas型へのshortcut
	TengokuCanvas tengokuCanvas;

	public override void Awake() {
		base.Awake();
		// Cached after base.Awake, including when base.Awake has deactivated the NPC.
		tengokuCanvas = FindObjectOfType<TengokuCanvas>();

	}

	public override void HitedHero() {

	if(SavableSingleton<SaveData>.Instance.playerSaveData.maxLevel >= TAISEN_LEVEL) {

			if(SavableSingleton<SaveData>.Instance.taisenBoolInt == 0) {
				// Only 1 counts as fetched; any other value shows the failure text.
				if(TengokuCanvas.isGotDataBoolInt == 1) {

				tengokuCanvas.OpenEnemyHeroPanel();

				} else {
					if(Application.systemLanguage == SystemLanguage.Japanese) {
					} else if(Application.systemLanguage == SystemLanguage.Korean) {
						notGetDataTextList[0] = "통신에 실패했습니다.";
					} else if(Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional || Application.systemLanguage == SystemLanguage.Chinese) {
						notGetDataTextList[0] = "它没有沟通。";
					} else {
						notGetDataTextList[0] = "It failed to communicate.";
					}
					CommonCanvas.s_CommonCanvas.textPanel.ShowText(notGetDataTextList);
				}
			} else  {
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

			} else {
				if(Application.systemLanguage == SystemLanguage.Japanese) {
				notLevelTextList = new string[1]{
				"ふむ。君はまだ未熟なようだ！\n" +
					"1度でも<color=orange>レベル" + TAISEN_LEVEL + "</color>を超えると、他のプレーヤーと\n" +
						"対戦することができるようになるぞ！"
				};
			} else if(Application.systemLanguage == SystemLanguage.Korean) {
				notLevelTextList = new string[1]{
					"대전은 수준 " + TAISEN_LEVEL + "에서 있습니다."
				};
			} else if(Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional || Application.systemLanguage == SystemLanguage.Chinese) {
				notLevelTextList = new string[1]{
					"竞争可以从" + TAISEN_LEVEL + "的水平。"
				};
			} else {
				notLevelTextList = new string[1]{
					"Competition can be from level " + TAISEN_LEVEL + "."
				};
			}
			CommonCanvas.s_CommonCanvas.textPanel.ShowText(notLevelTextList);
		}	

	}
}
