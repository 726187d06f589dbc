/*
 * Collects the ChangeLine components on its direct children in Awake and copies its rare settings
 * to statics. In Start it initializes every collected line.
 */
using UnityEngine;
using System.Collections.Generic;

public class LineCanvas : MonoBehaviour {

	//場の番号
	public int mapRareNumber;

	//場の番号の出現率補正
	public float mapRareRate;

	//場番号を静的にコピー
	public static int s_mapRareNumber;

	//場の番号の出現補正静的にコピー
	public static float s_mapRareRate;


	//場の強さオブジェクトを入れるリスト
	private List<ChangeLine> lineList;


	void Awake ()
	{
		s_mapRareNumber = this.mapRareNumber;
		s_mapRareRate = this.mapRareRate;

		//変更ラインのリスト作り
		this.lineList = new List<ChangeLine> ();
		
		foreach (Transform child in this.transform) 
		{
			if (child.GetComponent<ChangeLine> () != null) 
			{
				this.lineList.Add (child.GetComponent<ChangeLine> ());
			}
		}
	}

	void Start ()
	{
		this.Init ();
	}

	//全ての場の強さオブジェクトの初期化
	public virtual void Init ()
	{
		// Init is virtual, so MugenLineCanvas can initialize its own line type instead.
		for (int i = 0; i < this.lineList.Count; i++)
		{
			this.lineList[i].LineInit();
		}

	}


}
