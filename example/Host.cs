// The host: does Unity's part for the game's scripts. It opens scenes (Scenes.cs builds them), runs the
// player loop one frame after each typed command, plays the physics engine's part by hand and shows
// the screen as text. No game rule lives here.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
	/// <summary>
	/// Reads lines from standard input until input ends or a line is "quit". Blank lines are
	/// skipped, and each other line goes to Run, which runs one frame after it.
	/// </summary>
	public static void Main()
	{
		Start();
		string line;
		// ReadLine returns null when input ends; the ?. keeps Trim from throwing on it, and the
		// null then ends the loop.
		while ((line = Console.ReadLine()?.Trim()) != null && line != "quit")
			if (line != "") Run(line);
		Engine.Quit();
	}

	// Creates the managers' object and the prefabs, and opens "MainMenu".
	public static void Start()
	{
		// Removing the handler before adding it keeps Scenes.Build subscribed once, even if Start
		// is called more than once.
		SceneManager.sceneLoaded -= Scenes.Build;
		SceneManager.sceneLoaded += Scenes.Build;
		// Must come before the first load, because scene builders read the prefab templates that
		// CreateManagers sets up.
		Scenes.CreateManagers();
		SceneManager.LoadScene("MainMenu");
		// Runs one frame before any command is read, just as Run does after each command.
		Engine.Frame();
	}

	public static void Run(string line)
	{
		// A failing command only prints its message, so one bad line does not end the session, and
		// the frame below still runs.
		try { Command(line); }
		catch (Exception e) { Console.WriteLine("error: " + e.Message); }
		Engine.Frame();
	}

	static void Command(string line)
	{
		// Words are split on single spaces. rest is everything after the first word, trimmed, so
		// "click ClickDebugGold 1000" keeps "ClickDebugGold 1000" whole as the object name.
		string[] words = line.Split(' ');
		string rest = line.Substring(words[0].Length).Trim();
		switch (words[0])
		{
			case "scene":
				// Unknown names are rejected here, before SceneManager is asked to load them.
				if (!Scenes.builders.ContainsKey(rest)) throw new Exception("no scene named " + rest);
				SceneManager.LoadScene(rest);
				break;
			case "click":
				// onClick runs only if the button is both interactable and enabled, the same test
				// Show uses for " [off]".
				Button button = Find(rest).GetComponent<Button>() ?? throw new Exception(rest + " has no button");
				if (button.interactable && button.enabled) button.onClick.Invoke();
				else Console.WriteLine(rest + " is off");
				break;
			case "type":
				// The text is whatever follows the object name, so it may hold spaces: "type
				// nameInputField Red Team" sets "Red Team".
				Find(words[1]).GetComponent<InputField>().text = rest.Substring(words[1].Length).Trim();
				break;
			case "key":
				// Enum.Parse throws on an unknown key name, and Run prints that error.
				Input.keys.Add(Enum.Parse<KeyCode>(rest));
				break;
			case "drag":
				// Fires BeginDrag, moves the content by the given x, then fires Drag and EndDrag,
				// so the end handlers see the moved content. For example, "drag scroll -200"
				// shifts the content 200 left.
				GameObject scroll = Find(words[1]);
				Pointer(scroll, EventTriggerType.BeginDrag, new PointerEventData());
				scroll.GetComponent<ScrollRect>().content.anchoredPosition += new Vector2(Number(words[2]), 0);
				Pointer(scroll, EventTriggerType.Drag, new PointerEventData());
				Pointer(scroll, EventTriggerType.EndDrag, new PointerEventData());
				break;
			case "tap":
				GameObject target = Find(words[1]);
				// The tap point is the target's position shifted by the given x, and the same data
				// goes to both down and up.
				var data = new PointerEventData { position = (Vector2)target.transform.position + new Vector2(Number(words[2]), 0) };
				Pointer(target, EventTriggerType.PointerDown, data);
				Pointer(target, EventTriggerType.PointerUp, data);
				break;
			case "send":
				Find(words[1]).SendMessage(words[2]);
				break;
			case "move":
				Find(words[1]).transform.position = new Vector3(Number(words[2]), Number(words[3]), 0);
				break;
			case "push":
				Find(words[1]).GetComponent<Rigidbody2D>().velocity = new Vector2(Number(words[2]), Number(words[3]));
				break;
			case "collide":
				Collide("OnCollisionEnter2D", Find(words[1]), Find(words[2]), Number(words[3]));
				break;
			case "separate":
				Collide("OnCollisionExit2D", Find(words[1]), Find(words[2]), 0);
				break;
			case "trigger":
				Find(words[1]).SendMessage("OnTriggerEnter2D", Find(words[2]).GetComponent<Collider2D>(), SendMessageOptions.DontRequireReceiver);
				break;
			case "wait":
				// t starts at one deltaTime to count the frame Run adds afterwards. With a
				// deltaTime of 0.25, "wait 1" runs frames at t = 0.25, 0.5 and 0.75, then Run's
				// frame makes four.
				for (float t = Time.deltaTime; t < Number(words[1]); t += Time.deltaTime) Engine.Frame();
				break;
			case "show":
				// Roots marked kept are left out of the listing.
				foreach (GameObject root in Engine.roots.ToArray())
					if (!root.kept) Show(root, 0);
				break;
			default:
				throw new Exception("unknown command " + words[0]);
		}
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same way on any locale.
	/// </summary>
	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	// NAME, or NAME#N for the N-th active object of that name in hierarchy order.
	public static GameObject Find(string name)
	{
		// A "#N" suffix counts only if # is not the first character and N parses as an int.
		// Otherwise TryParse has left n at 0, so it is set back to 1. For example,
		// "imagesSegment#3" finds the third match, and n = 0 or less finds nothing and throws.
		int n = 1, hash = name.LastIndexOf('#');
		if (hash > 0 && int.TryParse(name.Substring(hash + 1), out n)) name = name.Substring(0, hash);
		else n = 1;
		return Engine.AllObjects().Where(g => g.name == name).ElementAtOrDefault(n - 1) ?? throw new Exception("no active object named " + name);
	}

	public static void Pointer(GameObject target, EventTriggerType type, PointerEventData data)
	{
		// Every entry with the matching event type is invoked, in list order.
		foreach (EventTrigger.Entry entry in target.GetComponent<EventTrigger>().triggers)
			if (entry.eventID == type) entry.callback.Invoke(data);
	}

	static void Collide(string message, GameObject a, GameObject b, float speed)
	{
		// Each side is told of the other's collider, with relative velocity on x of opposite sign:
		// a speed of 5 gives a (5, 0) and b (-5, 0). Objects without a handler are skipped
		// quietly.
		a.SendMessage(message, new Collision2D { collider = b.GetComponent<Collider2D>(), relativeVelocity = new Vector2(speed, 0) }, SendMessageOptions.DontRequireReceiver);
		b.SendMessage(message, new Collision2D { collider = a.GetComponent<Collider2D>(), relativeVelocity = new Vector2(-speed, 0) }, SendMessageOptions.DontRequireReceiver);
	}

	static void Show(GameObject go, int depth)
	{
		// An inactive object hides its whole subtree. Each printed line is indented two spaces per
		// depth, e.g. "  textName: Level 1".
		if (!go.activeSelf) return;
		Text text = go.GetComponent<Text>();
		InputField input = go.GetComponent<InputField>();
		Button button = go.GetComponent<Button>();
		Console.WriteLine(new string(' ', depth * 2) + go.name + (text ? ": " + text.text : "") + (input ? ": " + input.text : "")
			+ (button && !(button.interactable && button.enabled) ? " [off]" : ""));
		foreach (GameObject child in go.children.ToArray()) Show(child, depth + 1);
	}
}
