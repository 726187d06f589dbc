/*
 * Drives a mask-cutout material on this UI graphic. The graphic is switched on while a cutout runs
 * and switched off when the range reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeImage : Graphic, IFade
{
	[SerializeField]
	Texture maskTexture;

	//for IFade
	public float Range
	{
		get; private set;
	}

	//for IFade
	public void UpdateMaskCutout(float range)
	{
		enabled = true;
		// The shader receives the inverse of the range, so a range of 0.25 is sent as 0.75.
		material.SetFloat("_Range", 1-range);

		if (range == 0) enabled = false;
	}

	// mask scroll用
	public void UpdateMaskTexture(Texture texture )
	{
		material.SetTexture ("_MaskTex", texture);

		material.SetColor ("_Color", color);
	}
}
