/*
 * Fills one ranking row: loads the sprite at the Resources path Hero/ followed by girlNumber,
 * tints the row red when the entry's userId matches the saved player's, and shows the rank, name
 * and level.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankingContent : MonoBehaviour
{
    [SerializeField]
    private Text noText;
    [SerializeField]
    private Text nameText;
    [SerializeField]
    private Text levelText;
    [SerializeField]
    private Image characterImage;

    public void Init(int no, TourokuHeroData d) {
        characterImage.sprite = Resources.Load<Sprite>("Hero/" + d.girlNumber);
        if (d.userId == SavableSingleton<SaveData>.Instance.playerSaveData.userId) {
            GetComponent<Image>().color = new Color32(255, 60, 60, 255);
        }
        // no is 0-based; no 0 shows as 1位 in Japanese and as 1 in the other languages.
        noText.text = LocalizeTextBox.SetLanguage(new string[] { (no + 1) + "位", (no + 1).ToString(), (no + 1).ToString(), (no + 1).ToString() });
        nameText.text = d.heroName;
        levelText.text = "Lv." + d.level;
    }
}
