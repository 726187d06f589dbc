using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A damage number taken from a Pool; it turns itself off when its animation ends, which returns
/// it to the pool.
/// </summary>
public class DamageTextObject : MonoBehaviour {

	public Text text;

	public void SetText(string t) {
		text.text = t;
	}

	//アニメーションの最後に呼ばれる
	public void SelfClose() {
		gameObject.SetActive(false);
	}
}
