/*
 * When an object tagged Hero enters, adds addAmount to the saved nowMugenFloorNumber, resets
 * mugenBossGekihaBoolInt to 0, saves, then loads nextFloorName with nextFloorPointNum as the start
 * point.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MugenMoveFloor : MonoBehaviour
{
    public string nextFloorName;
    public int nextFloorPointNum;
    [SerializeField]
    private int addAmount = 1;

    private void OnTriggerEnter2D(Collider2D col) {
        if (col.tag == "Hero") {
            SoundManager.Instance.PlaySE(2);
            SavableSingleton<SaveData>.Instance.nowMugenFloorNumber += addAmount;
            SavableSingleton<SaveData>.Instance.mugenBossGekihaBoolInt = 0;
            SavableSingleton<SaveData>.Instance.Save();
            CommonCanvas.s_CommonCanvas.SetSceneData(nextFloorName);
            GameMaster.s_StartPointNumber = nextFloorPointNum;
            SceneManager.LoadScene(nextFloorName);
        }
    }
}
