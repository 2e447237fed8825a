/*
 * Keeps one rewarded-video object that persists across scenes. Awake registers the reward handler
 * and requests the first ad. ShowVideoRewarded plays an ad only when one is loaded. Each reward is
 * passed to the Shop in the open scene, if there is one, and then the next ad is requested.
 */
using GoogleMobileAds.Api;
using UnityEngine;

public class AdmobManager : MonoBehaviour
{
	public static AdmobManager instance = null;

	public string idVideoRewarded;

	RewardBasedVideoAd videoRewarded;

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);

		videoRewarded = RewardBasedVideoAd.Instance;
		videoRewarded.OnAdRewarded += HandleVideoRewarded;
		LoadVideoRewarded();
	}

	void OnDestroy()
	{
		videoRewarded.OnAdRewarded -= HandleVideoRewarded;
	}

	void LoadVideoRewarded()
	{
		videoRewarded.LoadAd(new AdRequest.Builder().Build(), idVideoRewarded);
	}

	public bool IsLoadVideoRewarded()
	{
		return videoRewarded.IsLoaded();
	}

	public void ShowVideoRewarded()
	{
		if (videoRewarded.IsLoaded())
		{
			videoRewarded.Show();
		}
	}

	/// <summary>
	/// The reward goes to the open shop, then the next video loads.
	/// </summary>
	void HandleVideoRewarded(object sender, Reward args)
	{
		Shop shop = FindObjectOfType<Shop>();
		if (shop)
		{
			shop.CompleteRewardedVideo();
		}

		LoadVideoRewarded();
	}
}
