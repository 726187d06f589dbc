/*
 * Shows a tutorial message: TutorialInit sets a localized numbered title and the given text,
 * grants 10 crystals, saves, refreshes the header and opens the panel. CloseAnimation fires the
 * Close trigger and calls SelfClose 0.5 s later, which clears CommonCanvas.isSomeThingPanelOpen.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialPanel : PanelParent
{
    [SerializeField]
    private Text titleText;
    [SerializeField]
    private Text discText;
    [SerializeField]
    private Animator anim;

    public void TutorialInit(int tutorialNum, string disc) {
        string[] sList = new string[] {
            "チュートリアル" + tutorialNum,
            "Tutorial" + tutorialNum,
            "教程" + tutorialNum,
            "튜토리얼" + tutorialNum
        };
        titleText.text = LocalizeTextBox.SetLanguage(sList);
        discText.text = disc;

        SavableSingleton<SaveData>.Instance.moneyData.crystal += 10;
        SavableSingleton<SaveData>.Instance.Save();

        Header.s_header.SetMoneyText();

        Init();
    }

    public void CloseAnimation() {
        anim.SetTrigger("Close");
        Invoke("SelfClose", 0.5f);
    }

    public override void SelfClose() {
        CommonCanvas.isSomeThingPanelOpen = false;
        base.SelfClose();
    }
}
