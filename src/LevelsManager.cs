/*
 * Holds the level catalogue, with each level's open flag and best score saved as JSON under
 * "Level_" plus its id. Awake copies the catalogue's values into defaultLevels before loading any
 * saves over them, so ResetData can restore and save them. OpenLevel marks a level open and saves
 * it, with no coin check here.
 */
using UnityEngine;

public class LevelsManager : MonoBehaviour
{
	public static LevelsManager instance = null;

	public string selectedLevelId;

	public LevelInfo[] levels;

	/// <summary>
	/// The catalogue's state of each level, as the scene set it, for ResetData.
	/// </summary>
	LevelSavedData[] defaultLevels;

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);

		defaultLevels = new LevelSavedData[levels.Length];
		for (int i = 0; i < levels.Length; i++)
		{
			defaultLevels[i] = GetSavedData(levels[i]);

			string key = "Level_" + levels[i].id;
			if (PlayerPrefs.HasKey(key))
			{
				SetSavedData(levels[i], JsonUtility.FromJson<LevelSavedData>(PlayerPrefs.GetString(key)));
			}
		}
	}

	public LevelInfo[] GetAllLevelsInfo()
	{
		return levels;
	}

	public LevelInfo GetLevelInfo(string id)
	{
		return System.Array.Find(levels, level => level.id == id);
	}

	public void OpenLevel(string id)
	{
		LevelInfo info = GetLevelInfo(id);
		info.isOpen = true;
		Save(info);
	}

	public void ResetData()
	{
		for (int i = 0; i < levels.Length; i++)
		{
			SetSavedData(levels[i], defaultLevels[i]);
			Save(levels[i]);
		}
	}

	LevelSavedData GetSavedData(LevelInfo info)
	{
		LevelSavedData data = new LevelSavedData();
		data.id = info.id;
		data.isOpen = info.isOpen;
		data.bestScore = info.bestScore;
		return data;
	}

	void SetSavedData(LevelInfo info, LevelSavedData data)
	{
		// Only the open flag and best score are restored; the id stays as the catalogue set it.
		info.isOpen = data.isOpen;
		info.bestScore = data.bestScore;
	}

	void Save(LevelInfo info)
	{
		PlayerPrefs.SetString("Level_" + info.id, JsonUtility.ToJson(GetSavedData(info)));
		PlayerPrefs.Save();
	}
}
