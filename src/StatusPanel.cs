using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level-up points: shows the level, the points left and the five stats, and spends one point per
/// press on the stat chosen. Like the equipment summary, it hides the menu while open and shows
/// it again on closing.
/// </summary>
public class StatusPanel : PanelParent {

	public Text levelText;
	public Text pointText;
	//HP ATK DEF Speed CritRate の順
	public Text[] statusTextList;

	public override void Init() {
		SetStatusText();
		gameObject.SetActive(true);
		CommonCanvas.isSomeThingPanelOpen = true;
		//メニューを非表示に。
		CommonCanvas.s_CommonCanvas.menuPanel.gameObject.SetActive(false);
	}

	void SetStatusText() {
		levelText.text = "Lv." + Hero.s_hero.status.level;
		pointText.text = SavableSingleton<SaveData>.Instance.heroSaveData.furiwakePoint.ToString();
		for (int i = 0; i < statusTextList.Length; i++) {
			statusTextList[i].text = Hero.s_hero.status.statusList[i].ToString();
		}
	}

	/// <summary>
	/// i is the stat in statusList order (0 HP … 4 CritRate). Nothing is spent with no point left.
	/// </summary>
	public void PressPointButton(int i) {
		if (SavableSingleton<SaveData>.Instance.heroSaveData.furiwakePoint <= 0) {
			return;
		}
		SoundManager.Instance.PlaySE(0);
		SavableSingleton<SaveData>.Instance.heroSaveData.pointList[i]++;
		//残りポイントとステータスを計算し直す
		Hero.s_hero.CalcHeroLevel();
		Hero.s_hero.status.HeroStatusInit();
		SavableSingleton<SaveData>.Instance.Save();
		SetStatusText();
	}

	public override void SelfClose() {
		base.SelfClose();
		//メニューの再表示。
		CommonCanvas.s_CommonCanvas.menuPanel.gameObject.SetActive(true);
	}
}
