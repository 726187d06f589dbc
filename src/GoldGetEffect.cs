/*
 * Hides its own GameObject when SelfClose is called.
 */
using UnityEngine;

public class GoldGetEffect : MonoBehaviour
{
    public void SelfClose() {
        gameObject.SetActive(false);
    }
}
