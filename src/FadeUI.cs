/*
 * Renders a fade mask by blitting the source texture through the material into a render texture at
 * the given range. It then turns the Mask component off and on again so that the mask re-applies.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Mask))]
[RequireComponent(typeof(RawImage))]//こいつじゃなきゃダメ
public class FadeUI : MonoBehaviour, IFade
{
	[SerializeField]
	Material mat;

	[SerializeField]
	RenderTexture rt;

	[SerializeField]
	Texture texture;

	//for IFade
	public float Range
	{
		get; private set;
	}

	//for IFade
	public void UpdateMaskCutout(float range)
	{
		mat.SetFloat("_Range", range);
		Graphics.Blit(texture, rt, mat);
		var mask = GetComponent<Mask>();
		mask.enabled = false;
		mask.enabled = true;
	}
}
