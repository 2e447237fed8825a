using System;
using UnityEngine;

public class TimerManager : MonoBehaviour
{
	public static TimerManager instance = null;

	/// <summary>
	/// Seconds from one gift to the next.
	/// </summary>
	public float intervalGift = 3600;

	const string keySave = "TimeNextGift";

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public bool IsAvailableGift()
	{
		return GetLeftSecondsForGift() <= 0;
	}

	/// <summary>
	/// Seconds until the saved time of the next gift; 0 with none saved.
	/// </summary>
	public double GetLeftSecondsForGift()
	{
		if (!PlayerPrefs.HasKey(keySave))
		{
			return 0;
		}

		DateTime nextGift = new DateTime(long.Parse(PlayerPrefs.GetString(keySave)), DateTimeKind.Utc);
		return Math.Max(0, (nextGift - DateTime.UtcNow).TotalSeconds);
	}

	public void RefreshTimer()
	{
		PlayerPrefs.SetString(keySave, DateTime.UtcNow.AddSeconds(intervalGift).Ticks.ToString());
		PlayerPrefs.Save();
	}
}
