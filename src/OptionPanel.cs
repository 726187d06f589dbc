/*
 * Options panel that mirrors the saved BGM and sound-effect flags into two toggles and writes
 * toggle changes back to the save data and SoundManager. It opens and closes the akirameruPanel
 * and credit sub-panels with click sounds, and GameEnd deletes the save data and closes this panel
 * and the menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionPanel : PanelParent
{
    public Toggle bgmToggle;
    public Toggle seToggle;
    public GameObject akirameruPanel;
    public GameObject creditPanel;

    // Start is called before the first frame update
    void Start()
    {
        // Only turns toggles off; a saved flag other than 0 leaves each toggle as set in the
        // scene.
        if (SavableSingleton<SaveData>.Instance.bgmBoolInt == 0) {
            bgmToggle.isOn = false;
        }
        if (SavableSingleton<SaveData>.Instance.seBoolInt == 0) {
            seToggle.isOn = false;
        }
    }

    public override void Init() {
        base.Init();
    }

    /// <summary>
    /// Maps the toggle to 1 or 0, passes that flag to SoundManager and saves right away.
    /// </summary>
    public void ChangeBGM() {
        SoundManager.Instance.PlaySE(0);
        if (bgmToggle.isOn) {
            SavableSingleton<SaveData>.Instance.bgmBoolInt = 1;
        }
        else {
            SavableSingleton<SaveData>.Instance.bgmBoolInt = 0;
        }
        SoundManager.Instance.SetbgmMute(SavableSingleton<SaveData>.Instance.bgmBoolInt);
        SavableSingleton<SaveData>.Instance.Save();
    }

    /// <summary>
    /// Same pattern as ChangeBGM, applied to the sound-effect flag.
    /// </summary>
    public void ChangeSE() {
        SoundManager.Instance.PlaySE(0);
        if (seToggle.isOn) {
            SavableSingleton<SaveData>.Instance.seBoolInt = 1;
        }
        else {
            SavableSingleton<SaveData>.Instance.seBoolInt = 0;
        }
        SoundManager.Instance.SetseMute(SavableSingleton<SaveData>.Instance.seBoolInt);
        SavableSingleton<SaveData>.Instance.Save();
    }

    public void OpenAkirameruPanel() {
        SoundManager.Instance.PlaySE(0);
        akirameruPanel.SetActive(true);
    }
    public void OpenCreditPanel() {
        SoundManager.Instance.PlaySE(0);
        creditPanel.SetActive(true);
    }
    public void CloseAkirameruPanel() {
        SoundManager.Instance.PlaySE(1);
        akirameruPanel.SetActive(false);
    }
    public void CloseCreditPanel() {
        SoundManager.Instance.PlaySE(1);
        creditPanel.SetActive(false);
    }

    /// <summary>
    /// Deletes the save data first, then hides akirameruPanel and this panel directly without
    /// calling SelfClose, then closes the menu panel.
    /// </summary>
    public void GameEnd() {
        SoundManager.Instance.PlaySE(0);
        TengokuCanvas.DeleteSaveData();
        akirameruPanel.SetActive(false);
        gameObject.SetActive(false);
        CommonCanvas.s_CommonCanvas.menuPanel.SelfClose();
    }

    public override void SelfClose() {
        base.SelfClose();
    }
}
