using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Results of this save on the game-over panel: best level, battles, bosses and enemies beaten.
/// </summary>
public class GameResult : MonoBehaviour {

	public Text maxLevelText;
	public Text battleCountText;
	public Text bossCountText;
	public Text enemyCountText;

	public void Init() {
		PlayerSaveData p = SavableSingleton<SaveData>.Instance.playerSaveData;
		maxLevelText.text = "Lv." + p.maxLevel;
		battleCountText.text = p.totalBattleCount.ToString();
		bossCountText.text = p.totalBossCount.ToString();
		enemyCountText.text = p.totalEnemyCount.ToString();
		gameObject.SetActive(true);
	}
}
