/*
 * Thin holder that sets the battle message on one UI Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleText : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	public void SetText(string t)
	{
		this.text.text = t;
	}

	public Text text;
}
