/*
 * Loads nextFloorName when an object tagged Hero enters the trigger, first storing
 * nextFloorPointNum in the static GameMaster.s_StartPointNumber, which outlives the scene load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MoveFloor : MonoBehaviour
{
    public string nextFloorName;
    public int nextFloorPointNum;

    private void OnTriggerEnter2D(Collider2D col) {
        if (col.tag == "Hero") {
            SoundManager.Instance.PlaySE(2);
            CommonCanvas.s_CommonCanvas.SetSceneData(nextFloorName);
            GameMaster.s_StartPointNumber = nextFloorPointNum;
            SceneManager.LoadScene(nextFloorName);
        }
    }
}
