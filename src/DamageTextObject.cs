using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A damage number taken from a Pool.
/// </summary>
public class DamageTextObject : MonoBehaviour {

	public Text text;

	public void SetText(string t) {
		text.text = t;
	}
}
