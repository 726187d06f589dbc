/*
 * Shows the online ranking. Init clears old rows and asks MbaasManager for data when none is
 * cached; Update waits until MbaasManager.s_rankingList is set, then builds one RankingContent row
 * per entry. SelfClose counts closes in the save data and sometimes shows an interstitial ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankingPanel : PanelParent
{
    public Transform contentBG;
    public RankingContent rankingContent;

    private bool isShowRanking;

    // Update is called once per frame
    void Update()
    {
        // isShowRanking limits row building to once per Init; a list that is already cached is
        // built on the first frame.
        if (MbaasManager.s_rankingList != null && !isShowRanking) {
            for (int i = 0; i < MbaasManager.s_rankingList.Count; i++) {
                RankingContent rkContent = Object.Instantiate(rankingContent);
                rkContent.transform.SetParent(contentBG);
                rkContent.transform.localPosition = new Vector3(0, 0, 0);
                rkContent.transform.localScale = new Vector3(1, 1, 1);
                rkContent.Init(i, MbaasManager.s_rankingList[i]);
            }
            Vector2 originSize = contentBG.GetComponent<RectTransform>().sizeDelta;
            // Content height is 53 per row plus 20; e.g. 10 entries give 550.
            contentBG.GetComponent<RectTransform>().sizeDelta = new Vector2(originSize.x, 53 * MbaasManager.s_rankingList.Count + 20);
            isShowRanking = true;
        }
    }

    public override void Init() {
        isShowRanking = false;
        // Removes the rows from the previous opening so they are not shown twice.
        foreach (Transform n in contentBG.transform) {
            GameObject.Destroy(n.gameObject);
        }

        CommonCanvas.isSomeThingPanelOpen = true;
        // Fetches only when nothing is cached, so a list loaded earlier is shown again without a
        // refresh.
        if (MbaasManager.s_rankingList == null) {
            MbaasManager.GetRankingData();
        }
        base.Init();
    }

    public override void SelfClose() {
        SavableSingleton<SaveData>.Instance.koukokuAmount += 1;
        // The ad shows when the count modulo 5 is 4, i.e. on the 4th, 9th and 14th close counting
        // from 0. If no AdmobManager exists, FindObjectOfType returns null and the
        // NullReferenceException is ignored.
        if (SavableSingleton<SaveData>.Instance.koukokuAmount % 5 == 4) {
            try {
                FindObjectOfType<AdmobManager>().ShowInter();
            }
            catch (System.NullReferenceException) { }
        }
        SavableSingleton<SaveData>.Instance.Save();
        CommonCanvas.isSomeThingPanelOpen = false;
        base.SelfClose();
    }
}
