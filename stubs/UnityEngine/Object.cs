// Stand-in for the Unity engine (not the real engine): Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform and RectTransform, with the members the game's scripts use. EngineHost.cs runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed, destroyQueued;
		string nameField;

		public virtual string name { get => nameField; set => nameField = value; }

		static bool IsNull(Object o) => o is null || o.destroyed;
		public static implicit operator bool(Object o) => !IsNull(o);
		public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => ReferenceEquals(this, other) || (other is null && destroyed);
		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		public override string ToString() => name + " (" + GetType().FullName + ")";

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj) => EngineHost.QueueDestroy(obj);

		/// <summary>Keeps the root of the object's hierarchy through scene loads.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// A component or child object marks the root of its hierarchy as kept here, while
			// Unity supports DontDestroyOnLoad only for root objects and warns when given a child.
			if (go is not null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (var o in EngineHost.ActiveObjects()) if (o is T t) return t;
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var list = new List<T>();
			foreach (var o in EngineHost.ActiveObjects()) if (o is T t) list.Add(t);
			return list.ToArray();
		}

		public static T Instantiate<T>(T original) where T : Object => EngineHost.Instantiate(original, null);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => EngineHost.Instantiate(original, parent);

		internal Object ShallowCopy() => (Object)MemberwiseClone();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfField = true, keepOnLoad, isAsset, live;

		public Transform transform { get; private set; }
		public GameObject gameObject => this;
		/// <summary>
		/// Any string is accepted as a tag here; Unity's setter throws for a tag that is not
		/// defined in the project.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, Type.EmptyTypes) { }

		/// <summary>A RectTransform in the list makes the object's transform a RectTransform.</summary>
		public GameObject(string name, params Type[] components)
		{
			Init(name, Array.IndexOf(components, typeof(RectTransform)) >= 0);
			foreach (var t in components)
				if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
		}

		internal GameObject(string name, bool rect) { Init(name, rect); }

		void Init(string name, bool rect)
		{
			this.name = name;
			transform = rect ? new RectTransform() : new Transform();
			transform.gameObject = this;
			components.Add(transform);
			EngineHost.Register(this);
		}

		public bool activeSelf => activeSelfField;
		public bool activeInHierarchy => !isAsset && !destroyed && activeSelfField
			&& (transform.parentField is null || transform.parentField.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (activeSelfField == value) return;
			bool was = activeInHierarchy;
			activeSelfField = value;
			if (!was && activeInHierarchy) EngineHost.Activate(this);
			else if (was && !activeInHierarchy) EngineHost.Deactivate(this);
		}

		public T GetComponent<T>()
		{
			foreach (var c in components) if (c is T t) return t;
			return default;
		}

		public Component GetComponent(Type type)
		{
			foreach (var c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			foreach (var go in EngineHost.Subtree(this))
				if (includeInactive || go.activeInHierarchy)
				{
					var c = go.GetComponent<T>();
					if (c != null) return c;
				}
			return default;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			foreach (var go in EngineHost.Subtree(this))
				if (includeInactive || go.activeInHierarchy)
					foreach (var c in go.components) if (c is T t) list.Add(t);
			return list.ToArray();
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		/// <summary>Adds what [RequireComponent] asks for first; Awake runs at once on an active object
		/// (after the build when a scene is being built).</summary>
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var req in rc.types)
					if (req == typeof(RectTransform)) EnsureRectTransform();
					else if (GetComponent(req) is null) AddComponent(req);
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour) EngineHost.Wake(this);
			return c;
		}

		/// <summary>A UI component turns the object's Transform into a RectTransform, as Unity does.</summary>
		internal void EnsureRectTransform()
		{
			if (transform is RectTransform) return;
			var old = transform;
			var rt = new RectTransform { gameObject = this };
			rt.localPosition = old.localPosition;
			rt.localScale = old.localScale;
			rt.parentField = old.parentField;
			if (old.parentField is not null) old.parentField.children[old.parentField.children.IndexOf(old)] = rt;
			foreach (var child in old.children) { child.parentField = rt; rt.children.Add(child); }
			old.children.Clear();
			old.destroyed = true;
			components[components.IndexOf(old)] = rt;
			transform = rt;
		}

		/// <summary>First active object of that name.</summary>
		public static GameObject Find(string name)
		{
			// The whole argument is compared with each name, so "a/b" only finds an object
			// literally named that, whereas Unity's GameObject.Find reads a name containing '/' as
			// a path through the hierarchy.
			foreach (var go in EngineHost.live) if (go.activeInHierarchy && go.name == name) return go;
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
	}

	public class Behaviour : Component
	{
		internal bool enabledField = true;

		public bool enabled
		{
			get => enabledField;
			set { if (enabledField == value) return; enabledField = value; EnabledChanged(); }
		}

		internal virtual void EnabledChanged() { }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enabledState;
		internal Messages messages;

		internal override void EnabledChanged()
		{
			if (awoken && gameObject.activeInHierarchy && enabledField != enabledState)
			{
				enabledState = enabledField;
				EngineHost.Call(this, enabledField ? Messages.Of(this).OnEnable : Messages.Of(this).OnDisable);
			}
		}

		/// <summary>Runs the routine up to its first yield now; the rest runs in later frames while the object is active.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return EngineHost.StartRoutine(this, routine);
		}

		/// <summary>By method name (private ones too), as Unity finds it.</summary>
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Messages.Find(GetType(), methodName);
			if (m is null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return StartCoroutine((IEnumerator)EngineHost.Call(this, m));
		}

		/// <summary>Calls the named method (private ones too) after that many seconds.</summary>
		public void Invoke(string methodName, float time) => EngineHost.AddInvoke(this, methodName, time);
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentField;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;

		/// <summary>World position: the parents' positions plus this local one (no rotation or scale).</summary>
		public Vector3 position
		{
			get => parentField is null ? localPosition : parentField.position + localPosition;
			set => localPosition = parentField is null ? value : value - parentField.position;
		}

		public Transform parent { get => parentField; set => SetParent(value); }
		public Transform root => parentField is null ? this : parentField.root;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		public void SetParent(Transform parent) => SetParent(parent, true);

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (ReferenceEquals(parent, parentField)) return;
			bool was = gameObject.activeInHierarchy;
			Vector3 world = position;
			parentField?.children.Remove(this);
			parentField = parent;
			parent?.children.Add(this);
			if (worldPositionStays) position = world;
			if (parent is not null && parent.gameObject.isAsset) EngineHost.MakePrefab(gameObject);
			bool now = gameObject.activeInHierarchy;
			if (!was && now) EngineHost.Activate(gameObject);
			else if (was && !now) EngineHost.Deactivate(gameObject);
		}

		/// <summary>Direct child by name, as old Unity's FindChild did.</summary>
		public Transform FindChild(string name)
		{
			foreach (var c in children) if (c.name == name) return c;
			return null;
		}

		/// <summary>Child by name or by a path of names ("a/b").</summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (var part in name.Split('/'))
				if ((t = t.FindChild(part)) is null) return null;
			return t;
		}

		/// <summary>Iterates over a copy, so children may be moved or destroyed meanwhile.</summary>
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
		public Vector2 anchoredPosition { get; set; }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal int waitFrame;
		internal double waitTime;
		internal Coroutine waitFor;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Message methods of a behaviour type, found on its own type first, then its bases, private ones too.</summary>
	internal sealed class Messages
	{
		/// <summary>
		/// Only these messages are looked up and sent; others that Unity sends, such as
		/// OnTriggerExit2D, OnCollisionExit2D or OnApplicationQuit, are never called by this stub.
		/// </summary>
		public MethodInfo Awake, Start, Update, LateUpdate, FixedUpdate, OnEnable, OnDisable, OnDestroy, OnTriggerEnter2D, OnCollisionEnter2D;

		static readonly Dictionary<Type, Messages> byType = new Dictionary<Type, Messages>();
		static readonly Dictionary<(Type, string), MethodInfo> byName = new Dictionary<(Type, string), MethodInfo>();

		public static Messages Of(MonoBehaviour mb) => mb.messages ??= For(mb.GetType());

		static Messages For(Type t)
		{
			if (byType.TryGetValue(t, out var m)) return m;
			m = new Messages
			{
				Awake = Find(t, "Awake"), Start = Find(t, "Start"), Update = Find(t, "Update"),
				LateUpdate = Find(t, "LateUpdate"), FixedUpdate = Find(t, "FixedUpdate"),
				OnEnable = Find(t, "OnEnable"), OnDisable = Find(t, "OnDisable"), OnDestroy = Find(t, "OnDestroy"),
				OnTriggerEnter2D = Find(t, "OnTriggerEnter2D", typeof(Collider2D)),
				OnCollisionEnter2D = Find(t, "OnCollisionEnter2D", typeof(Collision2D)),
			};
			byType[t] = m;
			return m;
		}

		/// <summary>A parameterless method (or one with these parameter types) declared on t or its nearest base.</summary>
		public static MethodInfo Find(Type t, string name, params Type[] args)
		{
			if (args.Length == 0 && byName.TryGetValue((t, name), out var cached)) return cached;
			MethodInfo found = null;
			for (var k = t; k is not null && found is null && k != typeof(MonoBehaviour); k = k.BaseType)
				found = k.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
			if (args.Length == 0) byName[(t, name)] = found;
			return found;
		}
	}
}
