using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses copies of one prefab: an object that has turned itself off is handed out again,
/// otherwise a new copy is made under this pool.
/// </summary>
public class Pool : MonoBehaviour {

	public GameObject prefab;

	private List<GameObject> objectList = new List<GameObject>();

	public GameObject GetInstance() {
		for (int i = 0; i < objectList.Count; i++) {
			//使い終わって非表示になったものを使い回す
			if (!objectList[i].activeSelf) {
				objectList[i].SetActive(true);
				return objectList[i];
			}
		}
		GameObject obj = Instantiate(prefab, transform);
		obj.SetActive(true);
		objectList.Add(obj);
		return obj;
	}
}
