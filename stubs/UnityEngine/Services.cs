// Stand-in for the Unity engine (not the real engine): Time, Input, Screen, Camera, Application, SystemLanguage,
// Debug, PlayerPrefs, Resources, TextAsset, SceneManager and the script attributes the game's scripts use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>EngineHost.FrameSeconds, or EngineHost.FixedSeconds inside FixedUpdate.</summary>
		public static float deltaTime => EngineHost.deltaTime;
		public static float time => (float)EngineHost.time;
		public static int frameCount => EngineHost.frameCount;
	}

	public static class Input
	{
		/// <summary>Button 0 is held while EngineHost.SetMouse says so.</summary>
		public static bool GetMouseButton(int button) => button == 0 && EngineHost.mouseDown;
		public static Vector3 mousePosition => EngineHost.mousePosition;
	}

	public static class Screen
	{
		public static int width => 640;
		public static int height => 1136;
	}

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f;

		/// <summary>The first enabled, active camera whose object is tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (var go in EngineHost.live)
					if (go.activeInHierarchy && go.tag == "MainCamera")
					{
						var cam = go.GetComponent<Camera>();
						if (cam is not null && cam.enabled) return cam;
					}
				return null;
			}
		}

		float UnitsPerPixel => 2f * orthographicSize / Screen.height;

		/// <summary>Orthographic view centred on the camera's position; z is the distance from the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			return new Vector3((w.x - c.x) / UnitsPerPixel + Screen.width / 2f, (w.y - c.y) / UnitsPerPixel + Screen.height / 2f, w.z - c.z);
		}
	}

	public enum SystemLanguage
	{
		Chinese = 6,
		English = 10,
		Japanese = 22,
		Korean = 23,
		ChineseSimplified = 40,
		ChineseTraditional = 41,
		Unknown = 42,
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; } = -1;
		public static string version => "1.0";

		/// <summary>The folder named by GAME_SAVE_DIR (read each time; ./save when unset), created when missing.</summary>
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
				dir = Path.GetFullPath(string.IsNullOrEmpty(dir) ? "save" : dir);
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		/// <summary>From the current UI culture (LANG): ja, ko and zh, else English.</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
				{
					case "ja": return SystemLanguage.Japanese;
					case "ko": return SystemLanguage.Korean;
					case "zh": return SystemLanguage.Chinese;
					default: return SystemLanguage.English;
				}
			}
		}

		/// <summary>Writes PlayerPrefs, as quitting does, and tells the host; frames go on if the host runs them.</summary>
		public static void Quit()
		{
			PlayerPrefs.Save();
			EngineHost.QuitCalled = true;
			Console.WriteLine("Application.Quit");
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}

	/// <summary>Kept in PlayerPrefs.json under Application.persistentDataPath; read again when that folder changes.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;

		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

		static Dictionary<string, string> Values
		{
			get
			{
				string file = FilePath;
				if (values is null || loadedFrom != file)
				{
					values = File.Exists(file)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file))
						: new Dictionary<string, string>();
					loadedFrom = file;
				}
				return values;
			}
		}

		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out var v) ? v : defaultValue;
		public static void SetString(string key, string value) => Values[key] = value;
		public static void DeleteKey(string key) => Values.Remove(key);
		public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Values, new JsonSerializerOptions { WriteIndented = true }));
	}

	public class TextAsset : Object
	{
		public string text { get; }
		public TextAsset(string text) { this.text = text; }
	}

	/// <summary>Reads &lt;AppContext.BaseDirectory&gt;/Resources: a .png is a Sprite of the picture's size, a .csv a
	/// TextAsset. A folder stands for a sliced sheet: LoadAll gives its pictures sorted by name, Load the first.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

		public static T Load<T>(string path) where T : Object
		{
			string full = Path.Combine(Root, path);
			if (typeof(T).IsAssignableFrom(typeof(Sprite)))
			{
				if (File.Exists(full + ".png")) return (T)Asset(full + ".png");
				if (Directory.Exists(full)) return LoadAll<T>(path).FirstOrDefault();
			}
			if (typeof(T).IsAssignableFrom(typeof(TextAsset)) && File.Exists(full + ".csv")) return (T)Asset(full + ".csv");
			return null;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			string full = Path.Combine(Root, path);
			IEnumerable<string> files = Directory.Exists(full)
				? Directory.GetFiles(full).OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal)
				: new[] { full + ".png", full + ".csv" }.Where(File.Exists);
			bool sprites = typeof(T).IsAssignableFrom(typeof(Sprite)), texts = typeof(T).IsAssignableFrom(typeof(TextAsset));
			return files.Where(f => sprites && f.EndsWith(".png") || texts && f.EndsWith(".csv")).Select(Asset).Cast<T>().ToArray();
		}

		static Object Asset(string file)
		{
			if (loaded.TryGetValue(file, out var o)) return o;
			if (file.EndsWith(".png"))
			{
				var tex = PngTexture(file);
				o = new Sprite { textureRect = new Rect(0f, 0f, tex.width, tex.height), texture = tex };
			}
			else o = new TextAsset(File.ReadAllText(file));
			o.name = Path.GetFileNameWithoutExtension(file);
			return loaded[file] = o;
		}

		/// <summary>Width and height from the PNG header (IHDR).</summary>
		static Texture2D PngTexture(string file)
		{
			var head = new byte[24];
			using (var s = File.OpenRead(file)) s.ReadExactly(head, 0, Math.Min(24, (int)s.Length));
			int Big(int i) => head[i] << 24 | head[i + 1] << 16 | head[i + 2] << 8 | head[i + 3];
			return new Texture2D(Big(16), Big(20)) { name = Path.GetFileNameWithoutExtension(file) };
		}
	}

	public class AsyncOperation : YieldInstruction { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class MultilineAttribute : Attribute
	{
		public MultilineAttribute() { }
		public MultilineAttribute(int lines) { }
	}

	/// <summary>AddComponent adds the required components first (a RectTransform turns the transform into one).</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type[] types;
		public RequireComponent(Type requiredComponent) { types = new[] { requiredComponent }; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { types = new[] { requiredComponent, requiredComponent2 }; }
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>The load happens at the end of the frame: every object not kept by DontDestroyOnLoad goes, then the
	/// scene registered under that name is built and wakes.</summary>
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => EngineHost.RequestScene(sceneName);

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			EngineHost.RequestScene(sceneName);
			return new AsyncOperation();
		}
	}
}
