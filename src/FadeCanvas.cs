/*
 * Keeps one persistent fade overlay and uses it to cover the screen while a battle is set up. Each
 * method marks a panel as open, stops the BGM, plays a sound and fades in for one second. Only in
 * the fade-in callback does it initialize the battle panel and fade back out, so the setup happens
 * while the screen is covered.
 */
using UnityEngine;

public class FadeCanvas : MonoBehaviour {

	public static FadeCanvas s_FadeCanvas;
	[SerializeField]
	Fade fade;

	void Awake() {
		if (s_FadeCanvas != null) {
		    // 自身を破棄
		    Destroy(gameObject);
		} else {
		    // 破棄しない
		    DontDestroyOnLoad(gameObject);

		    s_FadeCanvas = this;
		}
	}

	#region FadePattern

	public void FadeBattle () {
		CommonCanvas.isSomeThingPanelOpen = true;
		SoundManager.Instance.StopBGM ();
		SoundManager.Instance.PlaySE (13);
		fade.FadeIn (1.0f, () => {
			CommonCanvas.s_CommonCanvas.battlePanel.Init ();
			fade.FadeOut (1.0f);
		});
	}

	#region //// 対戦演出 ////
	public void FadeTaisenBattle (TourokuHeroData d) {
		SoundManager.Instance.StopBGM ();
		SoundManager.Instance.PlaySE (13);
		CommonCanvas.isSomeThingPanelOpen = true;
		fade.FadeIn (1.0f, () => {
			CommonCanvas.s_CommonCanvas.battlePanel.MbaasInit (d);
			fade.FadeOut (1.0f);
		});
	}
	#endregion
	#endregion
}
