/*
 * Panel holding a message Text; SelfClose hides its own GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class DangerPanel : MonoBehaviour {

	public Text text;

	public void SelfClose() {
		gameObject.SetActive(false);
	}

}
