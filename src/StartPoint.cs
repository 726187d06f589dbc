/*
 * Places the hero and main camera: a saved position of exactly (0, 0) counts as none, so this
 * object's position is used; otherwise the saved one is. The camera keeps its z, and the hero's
 * touch point is then reset.
 */
using UnityEngine;

public class StartPoint : MonoBehaviour
{
    public void SetPoint() {
        float x = SavableSingleton<SaveData>.Instance.heroSaveData.heroPosX;
        float y = SavableSingleton<SaveData>.Instance.heroSaveData.heroPosY;

        if (x == 0f && y == 0f) {
            Hero.s_hero.transform.position = transform.position;
            Vector3 camPos = Camera.main.transform.position;
            Camera.main.transform.position = new Vector3(transform.position.x, transform.position.y, camPos.z);
        }
        else {
            Hero.s_hero.transform.position = new Vector3(x, y, 0f);
            Vector3 camPos = Camera.main.transform.position;
            Camera.main.transform.position = new Vector3(x, y, camPos.z);
        }
        Hero.s_hero.touchPoint.DefaultNextPoint();
    }
}
