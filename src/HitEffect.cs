/*
 * Hides its own GameObject when SelfClose is called.
 */
using UnityEngine;

public class HitEffect : MonoBehaviour
{
    public void SelfClose() {
        gameObject.SetActive(false);
    }

}
