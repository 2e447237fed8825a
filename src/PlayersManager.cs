/*
 * Keeps the multiplayer player list across scenes and saves the whole list to PlayerPrefs under
 * one key each time a player is added. Loading replaces the list only when that key exists.
 * ResetPlayers clears the list in memory only, and DeleteLastPlayersForMultiplayer removes the
 * stored copy only.
 */
using System.Collections.Generic;
using UnityEngine;

//PlayersSavedData
[System.Serializable]
public class PlayersSavedData
{
	public List<PlayerInfo> players;
}

public class PlayersManager : MonoBehaviour
{
	public static PlayersManager instance = null;

	public List<PlayerInfo> players = new List<PlayerInfo>();

	const string keySave = "LastPlayersForMultiplayer";

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void ResetPlayers()
	{
		players.Clear();
	}

	public void AddPlayer(PlayerInfo info)
	{
		players.Add(info);

		PlayersSavedData data = new PlayersSavedData();
		// The whole list is written, not only the player just added.
		data.players = players;
		PlayerPrefs.SetString(keySave, JsonUtility.ToJson(data));
		PlayerPrefs.Save();
	}

	public bool LoadLastPlayersForMultiplayer()
	{
		if (!PlayerPrefs.HasKey(keySave))
		{
			return false;
		}

		// The loaded list replaces the current one rather than being merged into it.
		players = JsonUtility.FromJson<PlayersSavedData>(PlayerPrefs.GetString(keySave)).players;
		return true;
	}

	public void DeleteLastPlayersForMultiplayer()
	{
		PlayerPrefs.DeleteKey(keySave);
		PlayerPrefs.Save();
	}

	public void PrintPlayers()
	{
		foreach (var item in players)
		{
			Debug.Log("Player id = " + item.id + " name = " + item.name);
		}
	}
}
