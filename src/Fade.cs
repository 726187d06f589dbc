using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Drives the IFade on the same object: FadeIn covers the screen over the given seconds and then
/// runs its callback, FadeOut uncovers it again.
/// </summary>
public class Fade : MonoBehaviour {

	//0…見えている 1…覆われている
	float cutoutRange;

	void Start() {
		GetComponent<IFade>().UpdateMaskCutout(cutoutRange);
	}

	public void FadeIn(float time, Action action) {
		StartCoroutine(FadeCoroutine(time, 1f, action));
	}

	public void FadeOut(float time) {
		StartCoroutine(FadeCoroutine(time, 0f, null));
	}

	IEnumerator FadeCoroutine(float time, float endRange, Action action) {
		IFade fade = GetComponent<IFade>();
		float startRange = cutoutRange;
		float timer = 0f;
		while (timer < time) {
			cutoutRange = Mathf.Lerp(startRange, endRange, timer / time);
			fade.UpdateMaskCutout(cutoutRange);
			yield return null;
			timer += Time.deltaTime;
		}
		cutoutRange = endRange;
		fade.UpdateMaskCutout(cutoutRange);
		if (action != null) {
			action();
		}
	}
}
