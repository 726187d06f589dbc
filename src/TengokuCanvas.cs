/*
 * Runs the Tengoku scene's menu. Start sets CommonCanvas.isTengoku and asks MbaasManager for
 * opponents; OnDestroy clears the flag. OpenEnemyHeroPanel shows a random entry of the static
 * dList, or a localized no-opponent line with the fight button hidden. PressTaisenButton hands the
 * chosen record to FadeCanvas. Each panel open sets isSomeThingPanelOpen and the matching close
 * clears it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using Random = UnityEngine.Random;

/// <summary>
/// 天国シーン ("Tengoku") のキャンバス. ランキング、対戦相手、動画のパネルを開く.
/// </summary>
public class TengokuCanvas : MonoBehaviour {

	/// <summary>
	/// 対戦相手のダウンロード結果 (1:成功 -1:失敗 0:まだ). MbaasManager が入れる.
	/// </summary>
	public static int isGotDataBoolInt;
	/// <summary>
	/// Static, so it outlives this canvas; OpenEnemyHeroPanel reads its Count, so it must be
	/// assigned before that panel opens.
	/// </summary>
	public static List<TourokuHeroData> dList;

	public RankingPanel rankingPanel;

	//対戦相手パネル
	public GameObject enemyHeroPanel;
	public Text enemyNameText;
	public Text enemyLevelText;
	public Text enemySerihuText;
	public GameObject taisenButton;

	//動画パネル
	public GameObject dougaPanel;

	/// <summary>
	/// The opponent on show. It is null when none was found, and the fight button is hidden then,
	/// so PressTaisenButton is not reached with null.
	/// </summary>
	TourokuHeroData enemyData;

	void Start() {
		CommonCanvas.isTengoku = true;
		//自分のレベル付近の対戦相手をダウンロード
		MbaasManager.GetHeroDataList();
	}

	void OnDestroy() {
		CommonCanvas.isTengoku = false;
	}

	public void OpenRankingPanel() {
		rankingPanel.Init();
	}

	/// <summary>
	/// 対戦相手を1人選んで見せる (TaisenNPC から).
	/// </summary>
	public void OpenEnemyHeroPanel() {
		SoundManager.Instance.PlaySE(0);
		if (dList.Count > 0) {
			// Integer Random.Range excludes the upper bound, so with 3 opponents it returns 0, 1
			// or 2.
			enemyData = dList[Random.Range(0, dList.Count)];
			enemyNameText.text = enemyData.heroName;
			enemyLevelText.text = "Lv." + enemyData.level;
			enemySerihuText.text = enemyData.serihu;
			taisenButton.SetActive(true);
		} else {
			//対戦相手がいない
			enemyData = null;
			enemyNameText.text = string.Empty;
			enemyLevelText.text = string.Empty;
			// Entries go Japanese, English, Chinese, Korean, the order LocalizeTextBox.SetLanguage
			// indexes.
			enemySerihuText.text = LocalizeTextBox.SetLanguage(new string[] {
				"対戦相手が見つからなかった。",
				"No opponent was found.",
				"没有找到对手。",
				"대전 상대가 없습니다."
			});
			taisenButton.SetActive(false);
		}
		enemyHeroPanel.SetActive(true);
		CommonCanvas.isSomeThingPanelOpen = true;
	}

	/// <summary>
	/// 対戦ボタン.
	/// </summary>
	public void PressTaisenButton() {
		enemyHeroPanel.SetActive(false);
		FadeCanvas.s_FadeCanvas.FadeTaisenBattle(enemyData);
	}

	public void CloseEnemyHeroPanel() {
		SoundManager.Instance.PlaySE(1);
		enemyHeroPanel.SetActive(false);
		CommonCanvas.isSomeThingPanelOpen = false;
	}

	/// <summary>
	/// 動画パネルを開く (DougaNPC から). 今日の日付を残して1日1回にする.
	/// </summary>
	public void OpenDougaPanel() {
		SoundManager.Instance.PlaySE(0);
		// The date is written with DateTime.ToString, so its format follows the device's current
		// culture, and it is saved at once.
		SavableSingleton<SaveData>.Instance.dougaGetDate = DateTime.Today.ToString();
		SavableSingleton<SaveData>.Instance.Save();
		dougaPanel.SetActive(true);
		CommonCanvas.isSomeThingPanelOpen = true;
	}

	public void CloseDougaPanel() {
		SoundManager.Instance.PlaySE(1);
		dougaPanel.SetActive(false);
		CommonCanvas.isSomeThingPanelOpen = false;
	}

	/// <summary>
	/// セーブデータを消してゲームを終える (OptionPanel のあきらめる).
	/// </summary>
	public static void DeleteSaveData() {
		// The save is reset before quitting; Application.Quit has no effect in the Unity editor.
		SavableSingleton<SaveData>.Instance.Reset();
		Application.Quit();
	}
}
