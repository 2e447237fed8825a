/*
 * Holds shared player data in OthersInfo, loaded in Awake from PlayerPrefs under "OthersInfo", or
 * created fresh if that key is absent. Coin changes go through SetCoins, which logs and saves at
 * once. ResetData replaces the data with a fresh OthersInfo and saves it.
 */
using UnityEngine;

public class OthersManager : MonoBehaviour
{
	public static OthersManager instance = null;

	public Color colorGreen;
	public Color colorRed;

	public OthersInfo info;

	const string keySave = "OthersInfo";

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);

		if (PlayerPrefs.HasKey(keySave))
		{
			info = JsonUtility.FromJson<OthersInfo>(PlayerPrefs.GetString(keySave));
		}
		else
		{
			info = new OthersInfo();
		}
	}

	public void IncCoins(int value)
	{
		// Negative values spend, with no check against zero: IncCoins(-500) from 800 leaves 300.
		SetCoins(info.coins + value);
	}

	public void SetCoins(int value)
	{
		info.coins = value;
		Debug.Log("coins = " + info.coins);
		Save();
	}

	public void ResetData()
	{
		info = new OthersInfo();
		Save();
	}

	/// <summary>
	/// Shop.CompleteX2Gold changes info without a call here, so it is saved again on quit.
	/// </summary>
	void OnApplicationQuit()
	{
		Save();
	}

	void Save()
	{
		PlayerPrefs.SetString(keySave, JsonUtility.ToJson(info));
		PlayerPrefs.Save();
	}
}
