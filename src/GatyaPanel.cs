/*
 * Runs one gacha draw on a panel. GatyaPanelInit groups every master entry by star rate, rolls
 * gatyaCount results into gatyaList, and passes each one to the matching GatyaContent slot, whose
 * Init updates the collection data before anything is visible. After a delay set by the roll,
 * ShowGatya starts ShowContent, which reveals the slots one by one and then enables the close
 * button. PressGatyaButton shows a tapped slot's description and moves the highlight, and
 * SelfClose clears the results. gatyaCount must not exceed the number of slots in
 * gatyaContentList.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class GatyaPanel : PanelParent
{
    public GameObject TextParent;
    public Text resultText;
    public Button closeButton;
    public GameObject gatyaBigEffect;
    /// <summary>
    /// Slots in display order; slot i shows gatyaList[i].
    /// </summary>
    public GatyaContent[] gatyaContentList;
    private Gatya[] gatyaList;
    /// <summary>
    /// Index of the highlighted slot, or -1 when none is selected.
    /// </summary>
    private int nowShowNumber = -1;

    /// <summary>
    /// Five buckets per category; bucket k holds the master table indices whose StarRate is k+1.
    /// </summary>
    List<List<int>> bukiRateList = new List<List<int>>();
    List<List<int>> bouguRateList = new List<List<int>>();
    List<List<int>> akuseRateList = new List<List<int>>();

    /// <summary>
    /// Clears and refills all three bucket lists with five buckets each. A StarRate outside 1 to 5
    /// puts starIndex outside 0 to 4, and the Add then throws.
    /// </summary>
    private void StarRateFuriwake() {
        bukiRateList.Clear();
        bouguRateList.Clear();
        akuseRateList.Clear();
        for (int i = 0; i < 5; i++) {
            bukiRateList.Add(new List<int>());
        }
        for (int i = 0; i < CommonCanvas.s_CommonCanvas.bukiMasterTable.All.Count; i++) {
            int starIndex = CommonCanvas.s_CommonCanvas.bukiMasterTable.All[i].StarRate - 1;
            bukiRateList[starIndex].Add(i);
        }

        for (int i = 0; i < 5; i++) {
            bouguRateList.Add(new List<int>());
        }
        for (int i = 0; i < CommonCanvas.s_CommonCanvas.bouguMasterTable.All.Count; i++) {
            int starIndex = CommonCanvas.s_CommonCanvas.bouguMasterTable.All[i].StarRate - 1;
            bouguRateList[starIndex].Add(i);
        }

        for (int i = 0; i < 5; i++) {
            akuseRateList.Add(new List<int>());
        }
        for (int i = 0; i < CommonCanvas.s_CommonCanvas.akuseMasterTable.All.Count; i++) {
            int starIndex = CommonCanvas.s_CommonCanvas.akuseMasterTable.All[i].StarRate - 1;
            akuseRateList[starIndex].Add(i);
        }
    }

    public void GatyaPanelInit(int gatyaCount, bool isRare) {
        // The buckets are built again on every call.
        StarRateFuriwake();

        gatyaList = new Gatya[gatyaCount];
        float timeWait;
        // Rare draws show the big effect and wait 1.2 s before the reveal instead of 0.4 s.
        if (isRare) {
            timeWait = 1.2f;
            gatyaBigEffect.SetActive(true);
            SelectRareGatya(gatyaCount);
        }
        else {
            float val = UnityEngine.Random.Range(0f, 100f);
            // A normal draw still turns rare when val is at most 2.2, about a 2.2% chance.
            if (val <= 2.2f) {
                timeWait = 1.2f;
                gatyaBigEffect.SetActive(true);
                SelectRareGatya(gatyaCount);
            }
            else {
                timeWait = 0.4f;
                SelectGatya(gatyaCount);
            }
        }
        // Init runs for every result here, so collection flags and plus counts change before the
        // reveal; each slot stays hidden until ShowContent activates it.
        for (int i = 0; i < gatyaList.Length; i++) {
            gatyaContentList[i].Init(gatyaList[i]);
            gatyaContentList[i].outline.enabled = false;
            gatyaContentList[i].gameObject.SetActive(false);
        }
        // Entries are ordered Japanese, English, Chinese, Korean, the same order as the other
        // SetLanguage arrays in these files.
        string[] sList = new string[] {
            "抽選中...",
            "In lottery...",
            "在彩票...",
            "추첨 중..."
        };
        resultText.text = LocalizeTextBox.SetLanguage(sList);
        resultText.gameObject.SetActive(true);
        closeButton.gameObject.SetActive(false);
        base.Init();

        // Invoke finds ShowGatya by its string name, so renaming that method stops this delayed
        // call without a compile error.
        Invoke("ShowGatya", timeWait);
        
    }

    public void ShowGatya() {
        gatyaBigEffect.SetActive(false);
        StartCoroutine(ShowContent());
    }

    /// <summary>
    /// Reveals one slot every 0.3 s with sound effect 5; e.g. 10 results take 3 s, then 0.5 s more
    /// before the prompt and close button appear, so closing is not offered during the reveal.
    /// </summary>
    public IEnumerator ShowContent() {
        for (int i = 0; i < gatyaList.Length; i++) {
            gatyaContentList[i].gameObject.SetActive(true);
            SoundManager.Instance.PlaySE(5);
            yield return new WaitForSeconds(0.3f);
        }

        yield return new WaitForSeconds(0.5f);

        string[] sList = new string[] {
            "ガチャの結果！\n詳細を見るには画像をタップ！",
            "For more information displayed on the tap",
            "对于水龙头显示更多信息",
            "자세한 내용은 탭으로 표시"
        };
        resultText.text = LocalizeTextBox.SetLanguage(sList);
        closeButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// Resetting nowShowNumber keeps the next PressGatyaButton from clearing the outline of a slot
    /// left over from an earlier draw.
    /// </summary>
    public override void SelfClose() {
        nowShowNumber = -1;
        gatyaList = null;
        for (int i = 0; i < gatyaContentList.Length; i++) {
            gatyaContentList[i].gameObject.SetActive(false);
        }
        gatyaBigEffect.SetActive(false);

        base.SelfClose();
    }

    /// <summary>
    /// Per result, picks the category 0 to 2 uniformly (the int Range excludes 3), then a star
    /// index from val in 0 to 100: below 5 gives index 2 (about 5%), 5 to 20 gives index 1 (about
    /// 15%), otherwise index 0 (about 80%). E.g. val 12.3 picks from the 2-star bucket.
    /// </summary>
    private void SelectGatya(int count) {
        for (int i = 0; i < count; i++) {
            Gatya gatya = new Gatya();
            gatya.syurui = UnityEngine.Random.Range(0, 3);
            int starIndex = 0;
            float val = UnityEngine.Random.Range(0f, 100f);
            if (val < 5f) {
                starIndex = 2;
            }
            else if (val <= 20f && val >= 5f) {
                starIndex = 1;
            }
            if (gatya.syurui == 0) {
                int randomNum = UnityEngine.Random.Range(0, bukiRateList[starIndex].Count);
                gatya.indexNumber = bukiRateList[starIndex][randomNum];
            }
            else if (gatya.syurui == 1) {
                int randomNum = UnityEngine.Random.Range(0, bouguRateList[starIndex].Count);
                gatya.indexNumber = bouguRateList[starIndex][randomNum];
            }
            else if (gatya.syurui == 2) {
                int randomNum = UnityEngine.Random.Range(0, akuseRateList[starIndex].Count);
                gatya.indexNumber = akuseRateList[starIndex][randomNum];
            }
            gatyaList[i] = gatya;
        }
    }

    /// <summary>
    /// Same as SelectGatya shifted up two stars: base index 2 (about 80%), index 3 (about 15%),
    /// index 4 (about 5%). E.g. val 3.0 picks from the 5-star bucket.
    /// </summary>
    private void SelectRareGatya(int count) {
        for (int i = 0; i < count; i++) {
            Gatya gatya = new Gatya();
            gatya.syurui = UnityEngine.Random.Range(0, 3);
            int starIndex = 2;
            float val = UnityEngine.Random.Range(0f, 100f);
            if (val < 5f) {
                starIndex = 4;
            }
            else if (val <= 20f && val >= 5f) {
                starIndex = 3;
            }
            if (gatya.syurui == 0) {
                int randomNum = UnityEngine.Random.Range(0, bukiRateList[starIndex].Count);
                gatya.indexNumber = bukiRateList[starIndex][randomNum];
            }
            else if (gatya.syurui == 1) {
                int randomNum = UnityEngine.Random.Range(0, bouguRateList[starIndex].Count);
                gatya.indexNumber = bouguRateList[starIndex][randomNum];
            }
            else if (gatya.syurui == 2) {
                int randomNum = UnityEngine.Random.Range(0, akuseRateList[starIndex].Count);
                gatya.indexNumber = akuseRateList[starIndex][randomNum];
            }
            gatyaList[i] = gatya;
        }
    }

    /// <summary>
    /// Plays the click sound, removes the outline from the previously selected slot, outlines slot
    /// listNum and shows that slot's disc in resultText.
    /// </summary>
    public void PressGatyaButton(int listNum) {
        SoundManager.Instance.PlaySE(0);
        if (nowShowNumber >= 0) {
            gatyaContentList[nowShowNumber].outline.enabled = false;            
        }
        gatyaContentList[listNum].outline.enabled = true;
        nowShowNumber = listNum;
        resultText.text = gatyaContentList[listNum].disc;
    }

}
