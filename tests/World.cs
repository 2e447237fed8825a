using System;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game through the host as example/ does, on empty PlayerPrefs, and drives it by commands.
static class World
{
	public static void Start(params string[] commands)
	{
		Clear();
		PlayerPrefs.DeleteAll();
		IAPButton.storePays = false;
		Host.Start();
		Run(commands);
	}

	// Quits and starts again: only PlayerPrefs is kept, as across two runs of example/.
	public static void Restart(params string[] commands)
	{
		Engine.Quit();
		Clear();
		Host.Start();
		Run(commands);
	}

	static void Clear()
	{
		foreach (GameObject root in Engine.roots.ToArray()) UnityEngine.Object.DestroyImmediate(root);
		SceneManager.pending.Clear();
		Engine.destroyQueue.Clear();
	}

	public static void Run(params string[] commands)
	{
		foreach (string command in commands) Host.Run(command);
	}

	// What Debug.Log prints while the commands run.
	public static string Log(params string[] commands)
	{
		TextWriter console = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try { Run(commands); }
		finally { Console.SetOut(console); }
		return log.ToString();
	}

	public static T Get<T>(string name) => Host.Find(name).GetComponent<T>();
	public static string Text(string name) => Get<Text>(name).text;
	public static bool Active(string name) => GameObject.Find(name);
	public static int Coins => OthersManager.instance.info.coins;
}
