// Stand-in for the Unity engine (UnityEngine): the object model, the hierarchy, Instantiate, messages,
// Invoke, coroutines and the player loop. Unity can't run here; this runs the game's scripts in its place.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public string name
		{
			get { return this is Component c ? c.gameObject.objectName : objectName; }
			set { if (this is Component c) c.gameObject.objectName = value; else objectName = value; }
		}

		public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;

		public static T Instantiate<T>(T original, Transform parent = null) where T : Object
		{
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			GameObject copy = Engine.Copy(source, null, map);
			copy.name = source.name + "(Clone)";
			copy.transform.SetParent(parent, false);
			return (T)map[original];
		}

		public static void Destroy(Object obj, float t = 0) => Engine.destroyQueue.Add((obj, Time.time + t));

		public static void DestroyImmediate(Object obj)
		{
			if (!obj) return;
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			if (obj is Component c && !(c is Transform))
			{
				go.components.Remove(c);
				Engine.Kill(c);
				return;
			}
			go.siblings.Remove(go);
			foreach (GameObject g in Engine.Tree(go))
			{
				g.destroyed = true;
				foreach (Component part in g.components) Engine.Kill(part);
			}
		}

		public static void DontDestroyOnLoad(Object target) => (target as GameObject ?? ((Component)target).gameObject).kept = true;

		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

		public static T[] FindObjectsOfType<T>() where T : Object => Engine.AllObjects().SelectMany(g => g.components.OfType<T>()).ToArray();
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal List<GameObject> children = new List<GameObject>();
		internal GameObject parentObject;
		internal bool active = true, kept;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			// Every object gets a RectTransform in this stub, where Unity gives a plain Transform
			// to objects outside the UI.
			Attach(new RectTransform());
			Engine.roots.Add(this);
		}

		public Transform transform => (Transform)components[0];
		internal List<GameObject> siblings => parentObject != null ? parentObject.children : Engine.roots;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (parentObject == null || parentObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			active = value;
			Engine.Activate(this);
		}

		internal Component Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component
		{
			T component = (T)Attach(Activator.CreateInstance<T>());
			Engine.Activate(this);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
			Engine.Tree(this).Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

		/// <summary>
		/// Matches the whole name only, where Unity also reads a name containing '/' as a path down
		/// the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Engine.AllObjects().FirstOrDefault(g => g.name == name);

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Component c in components.ToArray()) received |= Engine.Send(c, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		public bool isActiveAndEnabled => this && enabled && gameObject.activeInHierarchy;
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal bool done;
		internal int frame;

		internal void Step()
		{
			// Only a yielded Coroutine holds the routine back, and any other yielded value resumes
			// it next frame. In Unity, by contrast, a wait instruction such as WaitForSeconds
			// delays the routine.
			if (routine.Current is Coroutine inner && !inner.done) return;
			frame = Engine.frame;
			try { done = !routine.MoveNext(); }
			catch (Exception e) { done = true; Debug.LogError(e); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		List<(string name, float time)> invokes = new List<(string, float)>();
		List<Coroutine> coroutines = new List<Coroutine>();

		public void Invoke(string methodName, float time) => invokes.Add((methodName, Time.time + time));

		public void CancelInvoke(string methodName) => invokes.RemoveAll(i => i.name == methodName);

		public bool IsInvoking(string methodName) => invokes.Any(i => i.name == methodName);

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var coroutine = new Coroutine { routine = routine };
			coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		internal void Tick()
		{
			foreach (var i in invokes.ToArray())
				if (i.time <= Time.time + 0.001f && invokes.Remove(i)) Engine.Send(this, i.name);
			foreach (Coroutine c in coroutines.ToArray())
				if (c.frame != Engine.frame && this && gameObject.activeInHierarchy) c.Step();
			coroutines.RemoveAll(c => c.done);
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 eulerAngles;

		public Transform parent => gameObject.parentObject?.transform;

		public Vector3 position
		{
			// Adds only the parent's position, ignoring parent rotation and scale, which Unity's
			// world position includes. SetParent likewise keeps only the world position, not the
			// rotation or scale.
			get { return parent ? parent.position + localPosition : localPosition; }
			set { localPosition = parent ? value - parent.position : value; }
		}

		public Vector3 right => new Vector3(Mathf.Cos(eulerAngles.z * Mathf.Deg2Rad), Mathf.Sin(eulerAngles.z * Mathf.Deg2Rad), 0);
		public Vector3 up => new Vector3(-Mathf.Sin(eulerAngles.z * Mathf.Deg2Rad), Mathf.Cos(eulerAngles.z * Mathf.Deg2Rad), 0);

		public void SetParent(Transform parent, bool worldPositionStays = true)
		{
			Vector3 world = position;
			GameObject go = gameObject;
			go.siblings.Remove(go);
			go.parentObject = parent ? parent.gameObject : null;
			go.siblings.Add(go);
			if (worldPositionStays) position = world;
			Engine.Activate(go);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;

		public Vector2 anchoredPosition
		{
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		public Vector3 anchoredPosition3D
		{
			get { return localPosition; }
			set { localPosition = value; }
		}

		/// <summary>
		/// Always starts at (0, 0) with sizeDelta as its size, where Unity places the rect by the
		/// pivot and sizes it by the anchors as well.
		/// </summary>
		public Rect rect => new Rect(0, 0, sizeDelta.x, sizeDelta.y);
	}

	// The player loop and the engine's bookkeeping, driven by the host (example/).
	internal static class Engine
	{
		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<(Object target, float time)> destroyQueue = new List<(Object, float)>();
		internal static int frame;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static IEnumerable<GameObject> Tree(GameObject g) => new[] { g }.Concat(g.children.ToArray().SelectMany(Tree));

		internal static IEnumerable<GameObject> AllObjects() => roots.ToArray().SelectMany(Tree).Where(g => g.activeInHierarchy);

		// Calls a message on the most derived declaration of that name; false when the component has none.
		internal static bool Send(Component target, string method, object arg = null)
		{
			if (!methods.TryGetValue((target.GetType(), method), out MethodInfo m))
			{
				for (Type t = target.GetType(); m == null && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == method);
				methods[(target.GetType(), method)] = m;
			}
			if (m == null) return false;
			try { m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
			return true;
		}

		internal static void Activate(GameObject go)
		{
			// Sends only Awake. OnEnable and OnDisable are never sent, unlike Unity.
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
				if (!c.awoken && c)
				{
					c.awoken = true;
					Send(c, "Awake");
				}
			foreach (GameObject child in go.children.ToArray()) Activate(child);
		}

		internal static void Kill(Component c)
		{
			if (c.awoken) Send(c, "OnDestroy");
			c.destroyed = true;
		}

		internal static GameObject Copy(GameObject source, GameObject parent, Dictionary<object, object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = parent != null && source.active };
			map[source] = copy;
			if (parent != null) copy.transform.SetParent(parent.transform, false);
			foreach (Component c in source.components)
				map[c] = c is Transform ? copy.transform : copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
			foreach (GameObject child in source.children) Copy(child, copy, map);
			if (parent == null)
			{
				foreach (var pair in map.ToArray())
					if (pair.Key is Component c) CopyFields(c, pair.Value, map);
				copy.active = source.active;
			}
			return copy;
		}

		// Copies what Unity serializes: public fields of the game's types, every field of the engine's own.
		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != typeof(object) && t != typeof(Object); t = t.BaseType)
				if (t != typeof(Component) && t != typeof(MonoBehaviour))
					foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
						if ((f.IsPublic || t.Assembly == typeof(Object).Assembly) && !f.IsNotSerialized)
							f.SetValue(to, Remap(f.GetValue(from), map));
		}

		// References into the copied hierarchy point at their copies, listeners included.
		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			if (map.TryGetValue(value, out object copy)) return copy;
			if (value is Delegate d)
				return d.Target != null && map.TryGetValue(d.Target, out object target) ? Delegate.CreateDelegate(d.GetType(), target, d.Method) : d;
			if (value is Array a)
			{
				var array = (Array)a.Clone();
				for (int i = 0; i < array.Length; i++) array.SetValue(Remap(a.GetValue(i), map), i);
				return array;
			}
			if (value is IList list)
			{
				var newList = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) newList.Add(Remap(item, map));
				return newList;
			}
			if (value is Object || value.GetType().IsValueType || value.GetType().Assembly != typeof(Object).Assembly) return value;
			object clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
			CopyFields(value, clone, map);
			return clone;
		}

		static List<MonoBehaviour> Live() => AllObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

		static void Call(string method)
		{
			foreach (MonoBehaviour b in Live())
				if (b.isActiveAndEnabled) Send(b, method);
		}

		// One frame of the player loop: scene loads, Start, FixedUpdate, Update, Invoke and coroutines, LateUpdate, Destroy.
		internal static void Frame()
		{
			frame++;
			Time.time += Time.deltaTime;
			SceneManagement.SceneManager.LoadPending();
			for (bool again = true; again;)
			{
				again = false;
				foreach (MonoBehaviour b in Live())
					if (!b.started && b.isActiveAndEnabled)
					{
						b.started = again = true;
						Send(b, "Start");
					}
			}
			// FixedUpdate runs once a frame in this stub, where Unity runs it once for each fixed
			// time step, which can be none or several per frame.
			Call("FixedUpdate");
			Call("Update");
			foreach (MonoBehaviour b in Live())
				if (b) b.Tick();
			Call("LateUpdate");
			Input.keys.Clear();
			foreach (var d in destroyQueue.ToArray())
				if (d.time <= Time.time + 0.001f && destroyQueue.Remove(d)) Object.DestroyImmediate(d.target);
		}

		internal static void Quit()
		{
			foreach (GameObject g in roots.ToArray().SelectMany(Tree))
				foreach (Component c in g.components.ToArray()) Send(c, "OnApplicationQuit");
			PlayerPrefs.Save();
		}
	}
}
