// Stand-in for the Unity engine's UI, events, event systems, scene management and analytics
// (UnityEngine.UI, .Events, .EventSystems, .SceneManagement, .Analytics).
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;

		/// <summary>
		/// A fixed 10 per character in this stub, where Unity measures the text with its font.
		/// </summary>
		public float preferredWidth => text.Length * 10;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class InputField : Behaviour { public string text = ""; }

	public class Button : Behaviour
	{
		public bool interactable = true;
		public Image image;
		public UnityEvent onClick = new UnityEvent();
	}

	public class ScrollRect : Behaviour
	{
		public RectTransform content, viewport;
		/// <summary>
		/// Holds values only; nothing here moves content on a drag, unlike Unity's ScrollRect.
		/// </summary>
		public float verticalNormalizedPosition = 1;
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	public class UnityEvent
	{
		List<UnityAction> calls = new List<UnityAction>();

		public void AddListener(UnityAction call) => calls.Add(call);
		public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
	}

	public class UnityEvent<T0>
	{
		List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) => calls.Add(call);
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToArray()) call(arg0); }
	}

	public class UnityEvent<T0, T1>
	{
		List<UnityAction<T0, T1>> calls = new List<UnityAction<T0, T1>>();

		public void AddListener(UnityAction<T0, T1> call) => calls.Add(call);
		public void Invoke(T0 arg0, T1 arg1) { foreach (UnityAction<T0, T1> call in calls.ToArray()) call(arg0, arg1); }
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData { }

	public class PointerEventData : BaseEventData
	{
		public int pointerId;
		public Vector2 position;
	}

	public enum EventTriggerType { PointerDown, PointerUp, Drag, Drop, BeginDrag, EndDrag }

	public class EventTrigger : Behaviour
	{
		public List<Entry> triggers = new List<Entry>();

		public class TriggerEvent : UnityEvent<BaseEventData> { }

		public class Entry
		{
			public EventTriggerType eventID;
			public TriggerEvent callback = new TriggerEvent();
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene { public string name; }

	// A load takes effect at the start of the next frame: Single destroys the objects not kept by
	// DontDestroyOnLoad, then sceneLoaded lets the host build the scene.
	public static class SceneManager
	{
		internal static List<(string name, LoadSceneMode mode)> pending = new List<(string, LoadSceneMode)>();

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => pending.Add((sceneName, mode));

		internal static void LoadPending()
		{
			while (pending.Count > 0)
			{
				var (sceneName, mode) = pending[0];
				pending.RemoveAt(0);
				if (mode == LoadSceneMode.Single)
					foreach (GameObject root in Engine.roots.ToArray())
						if (!root.kept) Object.DestroyImmediate(root);
				sceneLoaded?.Invoke(new Scene { name = sceneName }, mode);
			}
		}
	}
}

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		/// <summary>
		/// Only logs the event to the console; nothing is sent anywhere, unlike Unity Analytics.
		/// </summary>
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) =>
			Debug.Log("Analytics event " + customEventName + ": " + string.Join(", ", eventData.Select(p => p.Key + " = " + p.Value)));
	}
}
