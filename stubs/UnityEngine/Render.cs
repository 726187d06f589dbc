// Stand-in for the Unity engine (not the real engine): sprites, textures, materials, the animator and audio.
// Nothing is drawn, animated or heard: these keep the values the game's scripts set, so a host can read them.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Sprite : Object
	{
		/// <summary>The picture's size (Resources reads it from the PNG header).</summary>
		public Rect textureRect { get; internal set; }
		public Rect rect => textureRect;
		public Texture2D texture { get; internal set; }
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class RenderTexture : Texture { }

	/// <summary>Keeps the shader values set on it.</summary>
	public class Material : Object
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public Material() { }
		public Material(Material source) { values = new Dictionary<string, object>(source.values); }

		public void SetFloat(string name, float value) => values[name] = value;
		public float GetFloat(string name) => values.TryGetValue(name, out var v) ? (float)v : 0f;
		public void SetTexture(string name, Texture value) => values[name] = value;
		public Texture GetTexture(string name) => values.TryGetValue(name, out var v) ? (Texture)v : null;
		public void SetColor(string name, Color value) => values[name] = value;
		public Color GetColor(string name) => values.TryGetValue(name, out var v) ? (Color)v : Color.clear;
	}

	public static class Graphics
	{
		/// <summary>Draws nothing.</summary>
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
	}

	/// <summary>Plays no clips (so no animation events fire); keeps the parameters set.</summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		/// <summary>The last trigger set (for a host to read).</summary>
		public string lastTrigger { get; private set; }

		public void SetTrigger(string name) => lastTrigger = name;
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
	}

	public class AudioClip : Object
	{
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) => new AudioClip { name = name };
	}

	/// <summary>Makes no sound; keeps what it was told to play.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute;
		public float volume = 1f;

		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = clip is not null;
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip) { }
	}
}
