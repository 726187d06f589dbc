// Stand-in for the Unity engine's UI (not the real engine): UnityEngine.UI's Graphic, Image, RawImage, Text,
// Selectable, Button, Toggle, Outline and Mask. Nothing is drawn;
// they keep the values the game's scripts set.

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Graphic : MonoBehaviour
	{
		Material materialField;

		public Color color = Color.white;

		/// <summary>A material of its own, made on first use.</summary>
		public Material material { get => materialField ??= new Material(); set => materialField = value; }

		public RectTransform rectTransform => (RectTransform)transform;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class RawImage : Graphic
	{
		public Texture texture;
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable { }

	public class Toggle : Selectable
	{
		public bool isOn = true;
	}

	public class Outline : MonoBehaviour { }

	[RequireComponent(typeof(RectTransform))]
	public class Mask : MonoBehaviour { }
}
