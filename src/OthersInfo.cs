using UnityEngine;

//OthersInfo
[System.Serializable]
public class OthersInfo
{
	/// <summary>
	/// Defaults for a fresh save: no coins, no doubled income, and every setting switched on.
	/// </summary>
	public OthersInfo()
	{
		//reset and default values
		coins = 0;
		isDoubleCoins = false;//additional income
		isSound = true;
		isMusic = true;
		isBlood = true;//display blood
		isSlowMotion = true;
	}

	public int coins;
	public bool isDoubleCoins;
	public bool isSound;
	public bool isMusic;
	public bool isBlood;
	public bool isSlowMotion;
}
