/*
 * Serializable records for a player's server entry and for levels: saved progress keyed by level
 * id, and display, scene and price info.
 */
using UnityEngine;

//PlayerInfo
[System.Serializable]
public struct PlayerInfo
{
	/// <summary>
	/// A new player starts with the level "Unknown" and a zero score and score type.
	/// </summary>
	public PlayerInfo(int idValue, string nameValue)
	{
		id = idValue;
		name = nameValue;
		currentLevel = "Unknown";
		typeScore = 0;
		score = 0;
	}

	public int id;//id of server
	public string name;
	public string currentLevel;

	public int typeScore;
	public int score;
}

//LevelSavedData
[System.Serializable]
public class LevelSavedData
{
	public string id;
	public bool isOpen;
	public int bestScore;
}

//LevelInfo
[System.Serializable]
public class LevelInfo
{
	//run-time
	public string id;
	public string name;
	public Sprite icon;
	public string sceneName;
	public int price;

	//data
	public bool isOpen;
	public bool isComingSoon;//level is not available yet
	public int bestScore;
}
