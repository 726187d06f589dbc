// Stand-in for the Unity engine (not the real engine): the host loop that loads scenes built in code and runs
// frames (Awake, Start, FixedUpdate and 2D physics, Update, coroutines, Invoke, LateUpdate, end-of-frame Destroy
// and scene loads). The example program and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		/// <summary>One frame (Time.deltaTime) and one fixed step (Time.deltaTime inside FixedUpdate).</summary>
		public const float FrameSeconds = 1f / 30f;
		/// <summary>
		/// Every frame advances time by this fixed FrameSeconds rather than by measured wall-clock
		/// time as in Unity, so Time.deltaTime outside FixedUpdate is 1/30 s and runs repeat
		/// exactly; the 0.02 s fixed step equals Unity's default fixed timestep.
		/// </summary>
		public const float FixedSeconds = 0.02f;

		internal static readonly List<GameObject> live = new List<GameObject>();
		internal static bool building;
		internal static double time, fixedTime;
		internal static int frameCount;
		internal static float deltaTime = FrameSeconds;
		internal static bool mouseDown;
		internal static Vector3 mousePosition;

		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static string pendingScene;
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<(MonoBehaviour target, MethodInfo method, double due, int frame)> invokes = new List<(MonoBehaviour, MethodInfo, double, int)>();

		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitCalled { get; internal set; }
		/// <summary>Name of the scene loaded last.</summary>
		public static string CurrentScene { get; private set; }
		/// <summary>Raised after a scene is built and awake.</summary>
		public static event Action<string> SceneLoaded;

		/// <summary>build creates the scene's objects; their Awake runs after it returns, in creation order.</summary>
		public static void RegisterScene(string name, Action build) => scenes[name] = build;

		public static void LoadFirstScene(string name)
		{
			if (!scenes.ContainsKey(name)) throw new ArgumentException("No scene registered as " + name);
			LoadNow(name);
			EndOfFrame();
		}

		/// <summary>One frame: Start, FixedUpdate and physics as due, Update, coroutines, Invoke, LateUpdate, then
		/// Destroy and scene loads.</summary>
		public static void Frame()
		{
			frameCount++;
			time += FrameSeconds;
			deltaTime = FrameSeconds;
			RunStarts();
			// Since frames here are a fixed 1/30 s, fixed steps fall in a repeating pattern: frame
			// 1 (time 0.0333) runs one step to 0.02, and frame 2 (time 0.0667) runs two, to 0.04
			// and 0.06; the 1e-6 slack keeps float error from dropping a step that lands exactly
			// on the frame time.
			while (fixedTime + FixedSeconds <= time + 1e-6)
			{
				fixedTime += FixedSeconds;
				deltaTime = FixedSeconds;
				try
				{
					SendAll(m => m.FixedUpdate);
					Physics2D.Step();
				}
				finally { deltaTime = FrameSeconds; }
			}
			SendAll(m => m.Update);
			RunRoutines();
			RunInvokes();
			SendAll(m => m.LateUpdate);
			EndOfFrame();
		}

		public static void RunSeconds(float seconds)
		{
			int n = (int)Math.Ceiling(seconds / FrameSeconds - 1e-4);
			for (int i = 0; i < n; i++) Frame();
		}

		/// <summary>Input.GetMouseButton(0) and Input.mousePosition (screen pixels) until changed.</summary>
		public static void SetMouse(bool down, Vector3 screenPos)
		{
			mouseDown = down;
			mousePosition = screenPos;
		}

		/// <summary>Turns the object and its children into a prefab: out of the scene (no messages, not found,
		/// not unloaded), ready for Instantiate. Objects parented under a prefab become part of it.</summary>
		public static void MakePrefab(GameObject go)
		{
			foreach (var g in Subtree(go)) { g.isAsset = true; g.live = false; }
			live.RemoveAll(g => g.isAsset);
		}

		/// <summary>Destroys every object (persistent ones too) and forgets scenes and pending work.</summary>
		public static void Reset()
		{
			try
			{
				foreach (var go in live.ToArray()) if (go.transform.parentField is null) DestroyNow(go);
			}
			finally
			{
				live.Clear();
				scenes.Clear();
				destroyQueue.Clear();
				routines.Clear();
				invokes.Clear();
				Physics2D.contacts.Clear();
				pendingScene = null;
				CurrentScene = null;
				SceneLoaded = null;
				building = false;
				time = fixedTime = 0;
				frameCount = 0;
				deltaTime = FrameSeconds;
				mouseDown = false;
				mousePosition = Vector3.zero;
				QuitCalled = false;
			}
		}

		// ---- scenes ----

		internal static void RequestScene(string name)
		{
			if (scenes.ContainsKey(name)) pendingScene = name;
			else Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
		}

		static void LoadNow(string name)
		{
			foreach (var go in live.ToArray())
				if (!go.destroyed && go.transform.parentField is null && !go.keepOnLoad) DestroyNow(go);
			building = true;
			try { scenes[name](); }
			finally { building = false; }
			foreach (var go in live.ToArray()) Wake(go);
			CurrentScene = name;
			SceneLoaded?.Invoke(name);
		}

		static void EndOfFrame()
		{
			while (destroyQueue.Count > 0 || pendingScene is not null)
			{
				var queue = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (var o in queue) DestroyNow(o);
				if (pendingScene is not null)
				{
					var name = pendingScene;
					pendingScene = null;
					LoadNow(name);
				}
			}
		}

		// ---- objects ----

		internal static void Register(GameObject go)
		{
			go.live = true;
			live.Add(go);
		}

		internal static List<GameObject> Subtree(GameObject root)
		{
			var list = new List<GameObject> { root };
			for (int i = 0; i < list.Count; i++)
				foreach (var c in list[i].transform.children) list.Add(c.gameObject);
			return list;
		}

		/// <summary>Active objects and their components, in creation order.</summary>
		internal static IEnumerable<Object> ActiveObjects()
		{
			foreach (var go in live.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				yield return go;
				foreach (var c in go.components.ToArray()) yield return c;
			}
		}

		/// <summary>Awake (once) and OnEnable for the behaviours of a subtree that became active.</summary>
		internal static void Activate(GameObject root)
		{
			foreach (var go in Subtree(root)) Wake(go);
		}

		internal static void Wake(GameObject go)
		{
			if (building || !go.live) return;
			foreach (var c in go.components.ToArray())
			{
				if (!go.activeInHierarchy) return;
				if (c is not MonoBehaviour mb || mb.destroyed) continue;
				if (!mb.awoken)
				{
					mb.awoken = true;
					Call(mb, Messages.Of(mb).Awake);
				}
				if (mb.enabledField && !mb.enabledState && go.activeInHierarchy)
				{
					mb.enabledState = true;
					Call(mb, Messages.Of(mb).OnEnable);
				}
			}
		}

		/// <summary>OnDisable for a subtree that became inactive; its coroutines stop.</summary>
		internal static void Deactivate(GameObject root)
		{
			foreach (var go in Subtree(root))
				foreach (var c in go.components.ToArray())
					if (c is MonoBehaviour mb && mb.enabledState && !go.activeInHierarchy)
					{
						mb.enabledState = false;
						Call(mb, Messages.Of(mb).OnDisable);
					}
			foreach (var r in routines) if (!r.owner.gameObject.activeInHierarchy) r.done = true;
		}

		internal static void QueueDestroy(Object obj)
		{
			if (obj is null || obj.destroyed || obj.destroyQueued) return;
			obj.destroyQueued = true;
			destroyQueue.Add(obj);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				var all = Subtree(go);
				foreach (var g in all)
					foreach (var c in g.components.ToArray())
						if (c is MonoBehaviour mb && mb.enabledState) { mb.enabledState = false; Call(mb, Messages.Of(mb).OnDisable); }
				foreach (var g in all)
					foreach (var c in g.components.ToArray())
						if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Call(mb, Messages.Of(mb).OnDestroy);
				go.transform.parentField?.children.Remove(go.transform);
				foreach (var g in all)
				{
					g.destroyed = true;
					g.live = false;
					foreach (var c in g.components) c.destroyed = true;
				}
				live.RemoveAll(g => g.destroyed);
			}
			else if (obj is Component comp)
			{
				// Destroying a Transform is silently ignored here, whereas Unity refuses it with
				// an error message.
				if (comp is Transform) return;
				if (comp is MonoBehaviour mb)
				{
					if (mb.enabledState) { mb.enabledState = false; Call(mb, Messages.Of(mb).OnDisable); }
					if (mb.awoken) Call(mb, Messages.Of(mb).OnDestroy);
				}
				comp.gameObject.components.Remove(comp);
				comp.destroyed = true;
			}
			else obj.destroyed = true;
			foreach (var r in routines) if (r.owner.destroyed) r.done = true;
			invokes.RemoveAll(i => i.target.destroyed);
		}

		static bool Queued(Component c)
		{
			if (c.destroyQueued) return true;
			for (var t = c.transform; t is not null; t = t.parentField) if (t.gameObject.destroyQueued) return true;
			return false;
		}

		// ---- Instantiate ----

		internal static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			if (original is GameObject go) return (T)(Object)CloneTree(go, parent);
			if (original is Component comp)
			{
				var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
				CloneTree(comp.gameObject, parent, map);
				return (T)map[comp];
			}
			return (T)original.ShallowCopy();
		}

		static GameObject CloneTree(GameObject original, Transform parent, Dictionary<object, object> map = null)
		{
			map ??= new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<(Component from, Component to)>();
			var root = CloneObject(original, map, pairs);
			root.name = original.name + "(Clone)";
			foreach (var (from, to) in pairs)
				foreach (var f in CopiedFields(from.GetType()))
					f.SetValue(to, Remap(f.GetValue(from), map));
			if (parent is null) root.transform.localPosition = original.transform.position;
			else root.transform.SetParent(parent, false);
			if (root.activeInHierarchy) Activate(root);
			return root;
		}

		static GameObject CloneObject(GameObject original, Dictionary<object, object> map, List<(Component, Component)> pairs)
		{
			var go = new GameObject(original.name, original.transform is RectTransform);
			go.tag = original.tag;
			go.activeSelfField = original.activeSelfField;
			map[original] = go;
			map[original.transform] = go.transform;
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localScale = original.transform.localScale;
			if (original.transform is RectTransform ort && go.transform is RectTransform rt)
			{
				rt.sizeDelta = ort.sizeDelta;
				rt.anchoredPosition = ort.anchoredPosition;
			}
			foreach (var c in original.components)
			{
				if (c is Transform) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.gameObject = go;
				if (c is Behaviour b) ((Behaviour)copy).enabledField = b.enabledField;
				go.components.Add(copy);
				map[c] = copy;
				pairs.Add((c, copy));
			}
			foreach (var child in original.transform.children)
			{
				var cc = CloneObject(child.gameObject, map, pairs);
				cc.transform.parentField = go.transform;
				go.transform.children.Add(cc.transform);
			}
			return go;
		}

		static readonly HashSet<Type> engineBases = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		/// <summary>The component's own fields (and those of the stand-in's component classes), not the engine's bookkeeping.</summary>
		static FieldInfo[] CopiedFields(Type t)
		{
			if (fieldCache.TryGetValue(t, out var fields)) return fields;
			var list = new List<FieldInfo>();
			for (var k = t; k is not null && !engineBases.Contains(k); k = k.BaseType)
				foreach (var f in k.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsInitOnly) list.Add(f);
			return fieldCache[t] = list.ToArray();
		}

		/// <summary>References into the original hierarchy point at the clone's counterparts; arrays and lists are copied.</summary>
		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out var m) ? m : o;
			if (value is Array arr && arr.Rank == 1)
			{
				var copy = (Array)arr.Clone();
				for (int i = 0; i < copy.Length; i++)
					if (copy.GetValue(i) is Object e && map.TryGetValue(e, out var me)) copy.SetValue(me, i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (var e in list) copy.Add(e is Object eo && map.TryGetValue(eo, out var me) ? me : e);
				return copy;
			}
			return value;
		}

		// ---- messages ----

		internal static object Call(MonoBehaviour mb, MethodInfo m, params object[] args)
		{
			if (m is null) return null;
			// With DoNotWrapExceptions an exception thrown by a message method leaves Call
			// unwrapped and propagates out of Frame, LoadFirstScene or whichever caller ran it,
			// while Unity logs such an exception and goes on calling the other scripts.
			return m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		static void RunStarts()
		{
			foreach (var go in live.ToArray())
				foreach (var c in go.components.ToArray())
				{
					if (!go.activeInHierarchy) break;
					if (c is MonoBehaviour mb && mb.awoken && !mb.started && mb.enabledField && !mb.destroyed && !Queued(mb))
					{
						mb.started = true;
						if (Call(mb, Messages.Of(mb).Start) is IEnumerator e) mb.StartCoroutine(e);
					}
				}
		}

		static void SendAll(Func<Messages, MethodInfo> pick)
		{
			foreach (var go in live.ToArray())
				foreach (var c in go.components.ToArray())
				{
					if (!go.activeInHierarchy) break;
					if (c is MonoBehaviour mb && mb.started && mb.enabledField && !mb.destroyed)
						Call(mb, pick(Messages.Of(mb)));
				}
		}

		/// <summary>To every behaviour of an active object (enabled or not, as Unity sends collision messages).</summary>
		internal static void SendTo(GameObject go, Func<Messages, MethodInfo> pick, object arg)
		{
			foreach (var c in go.components.ToArray())
				if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed && go.activeInHierarchy)
					Call(mb, pick(Messages.Of(mb)), arg);
		}

		// ---- coroutines and Invoke ----

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
		{
			var r = new Coroutine { owner = owner };
			r.stack.Push(routine);
			routines.Add(r);
			Step(r);
			return r;
		}

		/// <summary>Runs until the next yield: null waits a frame, WaitForSeconds its time, an IEnumerator runs
		/// nested, a Coroutine is waited for.</summary>
		static void Step(Coroutine r)
		{
			while (!r.done)
			{
				var top = r.stack.Peek();
				if (!top.MoveNext())
				{
					r.stack.Pop();
					if (r.stack.Count == 0) r.done = true;
					continue;
				}
				r.waitFrame = frameCount + 1;
				r.waitTime = 0;
				r.waitFor = null;
				switch (top.Current)
				{
					case WaitForSeconds w: r.waitTime = time + w.seconds; return;
					case IEnumerator nested: r.stack.Push(nested); continue;
					case Coroutine other: r.waitFor = other; return;
					default: return;
				}
			}
		}

		static void RunRoutines()
		{
			foreach (var r in routines.ToArray())
			{
				if (r.done) continue;
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { r.done = true; continue; }
				if (frameCount >= r.waitFrame && time >= r.waitTime - 1e-4 && (r.waitFor is null || r.waitFor.done)) Step(r);
			}
			routines.RemoveAll(r => r.done);
		}

		internal static void AddInvoke(MonoBehaviour target, string methodName, float seconds)
		{
			var m = Messages.Find(target.GetType(), methodName);
			if (m is null) Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + methodName + " couldn't be called.");
			else invokes.Add((target, m, time + seconds, frameCount));
		}

		static void RunInvokes()
		{
			foreach (var inv in invokes.OrderBy(i => i.due).ToArray())
			{
				if (!invokes.Contains(inv) || frameCount <= inv.frame || time < inv.due - 1e-4) continue;
				invokes.Remove(inv);
				if (!inv.target.destroyed) Call(inv.target, inv.method);
			}
		}
	}
}
