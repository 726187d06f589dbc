/*
 * Shows the given shop button only when a NewKakinManager is in the scene and its private
 * m_Controller field, read by reflection, is not null; otherwise the button is hidden.
 */
using UnityEngine;
using System.Reflection;

/// <summary>
/// 課金が初期化済みのときだけショップボタンを出す (MenuPanel, BattleLose).
/// </summary>
public class IPCheck {

	//NewKakinManager.OnInitialized だけが入れるコントローラー (private なので読み出す)
	static readonly FieldInfo controllerField = typeof(NewKakinManager).GetField("m_Controller", BindingFlags.NonPublic | BindingFlags.Instance);

	public static void CheckIP(GameObject shopButton) {
		NewKakinManager kakinManager = Object.FindObjectOfType<NewKakinManager>();
		// The && skips the reflection read when no manager is found.
		shopButton.SetActive(kakinManager != null && controllerField.GetValue(kakinManager) != null);
	}
}
