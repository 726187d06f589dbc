using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Top bar of the persistent canvas: money, battle timer, level, days left, zone level, map name
/// and the girls found on this floor.
/// </summary>
public class Header : MonoBehaviour {

	public static Header s_header;

	public Text goldText;
	public Text crystalText;
	public Text battleLimitText;
	public Text levelText;
	public Text endCountText;
	public Text tekiseiLevelText;
	public Text mapNameText;
	//この階で見つけた女の子の数 / この階の女の子の数
	public Text newCharacterText;

	[HideInInspector]
	public int getCharaCount;
	[HideInInspector]
	public int allCharaCount;

	void Awake() {
		s_header = this;
	}

	//お金と余命は最初から表示しておく
	void Start() {
		SetMoneyText();
		SetEndCountText();
	}

	public void SetMoneyText() {
		goldText.text = SavableSingleton<SaveData>.Instance.moneyData.gold + " G";
		crystalText.text = "x " + SavableSingleton<SaveData>.Instance.moneyData.crystal;
	}

	public void SetBattleLimitText(float battleLimit) {
		battleLimitText.text = ((int)battleLimit).ToString();
	}

	public void SetLevelText(int level) {
		levelText.text = "Lv." + level;
	}

	//残りの余命（日数）
	public void SetEndCountText() {
		endCountText.text = CommonCanvas.s_CommonCanvas.CalcEndCount().ToString();
	}

	//今いる領域の適正レベル
	public void SetTekiseiLevelText(int level) {
		tekiseiLevelText.text = "Lv." + level;
	}

	public void SetMapNameText(string mapName) {
		mapNameText.text = mapName;
	}
}
