// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): the types src/GoogleMobileAds names,
// and a rewarded video that loads at once and rewards when it is shown. No ad service is reached.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() => new AdRequest();
		}
	}

	public class AdSize { }
	public class AdFailedToLoadEventArgs : EventArgs { }
	public class CustomNativeEventArgs : EventArgs { }
	public class Reward : EventArgs { }

	public class RewardBasedVideoAd
	{
		bool loaded;

		public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

		public event EventHandler<Reward> OnAdRewarded;

		public void LoadAd(AdRequest request, string adUnitId) => loaded = true;

		public bool IsLoaded() => loaded;

		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			OnAdRewarded?.Invoke(this, new Reward());
		}
	}
}
