/*
 * A LineCanvas variant that gathers MugenChangeLine children instead and initializes them in its
 * overridden Init.
 */
using UnityEngine;
using System.Collections.Generic;

public class MugenLineCanvas : LineCanvas
{

	//場の強さオブジェクトを入れるリスト
	private List<MugenChangeLine> mugenlineList;
	
	
	void Awake ()
	{
		// The rare settings are copied to the same statics LineCanvas uses, so readers of
		// s_mapRareNumber see no difference.
		LineCanvas.s_mapRareNumber = this.mapRareNumber;
		LineCanvas.s_mapRareRate = this.mapRareRate;
		
		//変更ラインのリスト作り
		this.mugenlineList = new List<MugenChangeLine> ();
		
		foreach (Transform child in this.transform) 
		{
			if (child.GetComponent<MugenChangeLine> () != null) 
			{
				this.mugenlineList.Add (child.GetComponent<MugenChangeLine> ());
			}
		}
	}
	
	void Start ()
	{
		this.Init ();
	}
	
	//全ての場の強さオブジェクトの初期化
	public override void Init ()
	{
		for (int i = 0; i < this.mugenlineList.Count; i++)
		{
			this.mugenlineList[i].LineInit();
		}
		
	}

}
