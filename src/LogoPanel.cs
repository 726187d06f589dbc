/*
 * Shows the map name on this panel and in the header, then activates the panel; SelfClose only
 * hides it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LogoPanel : MonoBehaviour
{
    public Text mapNameText;

    public void Init(string mapName) {
        mapNameText.text = mapName;

        Header.s_header.SetMapNameText(mapName);

        this.gameObject.SetActive(true);
    }

    public void SelfClose() {
        this.gameObject.SetActive(false);
    }
}
