/*
 * Shows the end-of-game panel with its result view and a registration button that is enabled only
 * at a high hero level. The panel flag stays set until the player closes the panel or moves to
 * Tengoku.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameEndPanel : PanelParent {

	/// <summary>
	/// Minimum hero level for registration: level 999 leaves the button disabled, and 1000 enables
	/// it.
	/// </summary>
	private const int TOUROKU_LIMIT = 1000;

	public GameResult gameResultPanel;
	public TekiTouroku tekitourokuPanel;
	public Button tekitourokuButton;

	// Use this for initialization
	void Start () {
	}

	public override void Init () {
		GameMaster.s_StartPointNumber = 0;
		SoundManager.Instance.PlayBGM(7);
		if (Hero.s_hero.status.level < TOUROKU_LIMIT) {
			tekitourokuButton.interactable = false;
		} else {
			tekitourokuButton.interactable = true;
		}
		tekitourokuPanel.gameObject.SetActive(false);
		gameResultPanel.Init();
		gameObject.SetActive(true);
		// パネルを閉じても常に前のパネルを閉じられない様にする
		CommonCanvas.isSomeThingPanelOpen = true;
	}

	public override void SelfClose () {
		base.SelfClose();
		CommonCanvas.isSomeThingPanelOpen = false;
	}

	public void OpenTekiTourokuPanel() {
		tekitourokuPanel.Init();
	}

	public void PressTubuyaku() {
		CommonCanvas.s_CommonCanvas.OpenSns("");
	}

	/// <summary>
	/// Clears the flag and stores Tengoku as the stage before loading, so the saved stage matches
	/// the scene that opens.
	/// </summary>
	public void MoveTengoku() {
		CommonCanvas.isSomeThingPanelOpen = false;
		CommonCanvas.s_CommonCanvas.SetSceneData("Tengoku");
		SelfClose();
		SceneManager.LoadScene("Tengoku");
	}
}
