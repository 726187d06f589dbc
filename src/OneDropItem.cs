/*
 * A collectible that exists once per save. Awake destroys it if its oneDropItemList slot is set;
 * touching it with the Hero marks the slot, adds amount crystals, saves and refreshes the money
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

public class OneDropItem : MonoBehaviour {

	public int oneDropItemNumber;
	public int amount;

	void Awake() {
		if(SavableSingleton<SaveData>.Instance.oneDropItemList[oneDropItemNumber] != 0) {
			Destroy(gameObject);
		}
	}

	void OnTriggerEnter2D(Collider2D col) {
		if(col.tag == "Hero") {
			SavableSingleton<SaveData>.Instance.oneDropItemList[oneDropItemNumber] = 1;
			SavableSingleton<SaveData>.Instance.Save();

			SavableSingleton<SaveData>.Instance.moneyData.crystal += amount;
			SavableSingleton<SaveData>.Instance.Save();

			Header.s_header.SetMoneyText();
			Destroy(this.gameObject);
		}
	}

}
