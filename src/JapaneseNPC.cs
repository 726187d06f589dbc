/*
 * NPC that stays visible only while the saved maxLevel is below 1000.
 */
using UnityEngine;

public class JapaneseNPC : NPC {

	void Start() {

		if(SavableSingleton<SaveData>.Instance.playerSaveData.maxLevel < 1000) {
			gameObject.SetActive(true);
		} else {
			gameObject.SetActive(false);
		}

	}

}
