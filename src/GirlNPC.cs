/*
 * NPC that unlocks a selectable hero. Init loads its sprites from the Hero/ folder and reads
 * whether girl getGirlNumber is already obtained. It shows the NPC with its check mark only while
 * the girl is unobtained and the end count lies within minAppearNum..maxAppearNum, and returns 1
 * if obtained, else 0. The first contact marks the girl obtained, saves, shows the unlock message
 * and raises the header's character count. Later contacts show a localized caution line.
 */
using UnityEngine;

public class GirlNPC : NPC {

	public GameObject checkImageObject;

	[SerializeField]
	int minAppearNum;

	[SerializeField]
	int maxAppearNum;

	[SerializeField]
	int getGirlNumber;

	[Multiline]
	[SerializeField]
	string[] girlTalkList;

	/// <returns> : xが0の時は未取得
	/// 				1の時は取得済</returns>
	public int Init() {
		int result = 0;

		// Must be set before base.Awake, which builds the sprite path from imagePassName.
		imagePassName = "Hero/";
		// base.Awake may deactivate the object from tojyoEventRank; the range check below then
		// decides visibility anyway.
		base.Awake();
		int endCount = CommonCanvas.s_CommonCanvas.CalcEndCount();

		//まず、dataから勇者のboolをとり、存在の有無を調べる
		boolInt = SavableSingleton<SaveData>.Instance.girlSaveDataList[getGirlNumber].getBoolInt;

		//見つかっていれば
		if(boolInt != 0) {
			result++;
		}

		// Inclusive range; e.g. min 2 and max 4 show the NPC for end counts 2, 3 and 4.
		if(endCount >= minAppearNum && endCount <= maxAppearNum) {
			gameObject.SetActive(true);
			if(boolInt == 0) {
				//見つかってない時は表示
				gameObject.SetActive(true);
				checkImageObject.SetActive(true);
			} else {
				//見つかっている時は隠す
				gameObject.SetActive(false);
				checkImageObject.SetActive(false);
			}
		} else {
			gameObject.SetActive(false);
		}

		return result;

	}


	public override void HitedHero() {

		if(boolInt == 0) {
			boolInt = 1;
			checkImageObject.SetActive(false);
			SavableSingleton<SaveData>.Instance.girlSaveDataList[getGirlNumber].getBoolInt = 1;
			SavableSingleton<SaveData>.Instance.Save();

			// The Japanese line is built first and kept with girlTalkList; other languages replace
			// it and pass null for the talk list.
			string name1 = "＜新勇者獲得＞\n<color=orange>" + CommonCanvas.s_CommonCanvas.girlMasterTable.All[getGirlNumber].Name_ja + "</color>を次回から選択できるようになりました！";
			if(Application.systemLanguage == SystemLanguage.Japanese) {
			} else if(Application.systemLanguage == SystemLanguage.Korean) {
				name1 = "<신 용사 획득>\n" + CommonCanvas.s_CommonCanvas.girlMasterTable.All[getGirlNumber].Name_kan;
				girlTalkList = null;
			} else if(Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional || Application.systemLanguage == SystemLanguage.Chinese) {
				name1 = "<新英雄赢得>\n" + CommonCanvas.s_CommonCanvas.girlMasterTable.All[getGirlNumber].Name_chu;
				girlTalkList = null;
			} else {
				name1 = "<New hero Get>\n" + CommonCanvas.s_CommonCanvas.girlMasterTable.All[getGirlNumber].Name_en;
				girlTalkList = null;
			}
			CommonCanvas.s_CommonCanvas.textPanel.ShowText(girlTalkList,name1);
			Header.s_header.getCharaCount++;
			Header.s_header.newCharacterText.text = Header.s_header.getCharaCount + "/" + Header.s_header.allCharaCount;
		} else {
			if(Application.systemLanguage == SystemLanguage.Japanese) {
				CommonCanvas.s_CommonCanvas.textPanel.ShowText(normalTalkList);
			} else if(Application.systemLanguage == SystemLanguage.Korean) {
				// Overwrites the first normal line in place, so the serialized array needs at
				// least one entry.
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
