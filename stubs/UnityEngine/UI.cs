// Stand-in for the Unity engine's UI (not the real engine): UnityEngine.UI's Graphic, Image, RawImage, Text,
// Selectable, Button, Toggle, Outline and Mask, and the UnityEvent a Toggle reports through. Nothing is drawn;
// they keep the values the game's scripts set.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) => listeners.Add(call);
		public void RemoveListener(UnityAction<T0> call) => listeners.Remove(call);
		public void Invoke(T0 arg0) { foreach (var l in listeners.ToArray()) l(arg0); }
	}
}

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
		public class ToggleEvent : Events.UnityEvent<bool> { }

		bool isOnField = true;

		/// <summary>Tells onValueChanged when the value changes, as a tap would.</summary>
		public ToggleEvent onValueChanged = new ToggleEvent();

		public bool isOn
		{
			get => isOnField;
			set { if (isOnField == value) return; isOnField = value; onValueChanged.Invoke(value); }
		}
	}

	public class Outline : MonoBehaviour { }

	[RequireComponent(typeof(RectTransform))]
	public class Mask : MonoBehaviour { }
}
