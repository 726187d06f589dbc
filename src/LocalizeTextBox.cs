using UnityEngine;

/// <summary>
/// Picks the entry for the device language from a list ordered Japanese, English, Chinese,
/// Korean.
/// </summary>
public static class LocalizeTextBox {

	public static string SetLanguage(string[] list) {
		if (Application.systemLanguage == SystemLanguage.Japanese) {
			return list[0];
		} else if (Application.systemLanguage == SystemLanguage.Chinese
			|| Application.systemLanguage == SystemLanguage.ChineseSimplified
			|| Application.systemLanguage == SystemLanguage.ChineseTraditional) {
			return list[2];
		} else if (Application.systemLanguage == SystemLanguage.Korean) {
			return list[3];
		} else {
			return list[1];
		}
	}
}
