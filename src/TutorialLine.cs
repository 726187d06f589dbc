/*
 * One-time tutorial trigger: Awake hides it when the saved flag for tutorialNum is already
 * nonzero. When the hero enters, it opens the tutorial panel with the text for the system
 * language, sets the flag to 1, saves and hides itself.
 */
using UnityEngine;

public class TutorialLine : MonoBehaviour
{
    [SerializeField]
    private int tutorialNum;
    [Multiline]
    [SerializeField]
    private string discString;
    [Multiline]
    [SerializeField]
    private string engString;
    [Multiline]
    [SerializeField]
    private string chuString;
    [Multiline]
    [SerializeField]
    private string kanString;

    void Awake()
    {
        // tutorialNum must be a valid index into tutorialBoolInt, or this throws.
        if (SavableSingleton<SaveData>.Instance.tutorialBoolInt[tutorialNum] != 0) {
            gameObject.SetActive(false);
        }
    }

    private void OnTriggerEnter2D(Collider2D col) {
        if (col.tag == "Hero") {
            // Japanese uses discString, Korean uses kanString, any Chinese variant uses chuString,
            // and every other language uses engString.
            if (Application.systemLanguage == SystemLanguage.Japanese) {
                CommonCanvas.s_CommonCanvas.tutorialPanel.TutorialInit(tutorialNum, discString);
            } 
            else if (Application.systemLanguage == SystemLanguage.Korean) {
                CommonCanvas.s_CommonCanvas.tutorialPanel.TutorialInit(tutorialNum, kanString);
            }
            else if (Application.systemLanguage == SystemLanguage.Chinese
                || Application.systemLanguage == SystemLanguage.ChineseSimplified
                || Application.systemLanguage == SystemLanguage.ChineseTraditional) {
                CommonCanvas.s_CommonCanvas.tutorialPanel.TutorialInit(tutorialNum, chuString);
            }
            else {
                CommonCanvas.s_CommonCanvas.tutorialPanel.TutorialInit(tutorialNum, engString);
            }
            // Setting and saving the flag makes Awake hide this trigger on later loads.
            SavableSingleton<SaveData>.Instance.tutorialBoolInt[tutorialNum] = 1;
            SavableSingleton<SaveData>.Instance.Save();
            gameObject.SetActive(false);
        }
    }
}
