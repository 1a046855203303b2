// Stand-in for the Chartboost ad SDK: no network; caching and showing raise the SDK events at once.
using System;

// The game subscribes to every SDK event; with no network, only caching and showing raise any.
#pragma warning disable CS0067

namespace ChartboostSDK
{
	public class CBLocation
	{
		/// <summary>
		/// Only Default exists here; the SDK also defines other named locations.
		/// </summary>
		public static readonly CBLocation Default = new CBLocation("Default");

		private string name;

		private CBLocation(string name)
		{
			this.name = name;
		}

		public override string ToString()
		{
			return name;
		}
	}

	public static class Chartboost
	{
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
		public static event Action<CBLocation> didDismissInterstitial;
		public static event Action<CBLocation> didCloseInterstitial;
		public static event Action<CBLocation> didClickInterstitial;
		public static event Action<CBLocation> didCacheInterstitial;
		public static event Func<CBLocation, bool> shouldDisplayInterstitial;
		public static event Action<CBLocation> didDisplayInterstitial;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadMoreApps;
		public static event Action<CBLocation> didDismissMoreApps;
		public static event Action<CBLocation> didCloseMoreApps;
		public static event Action<CBLocation> didClickMoreApps;
		public static event Action<CBLocation> didCacheMoreApps;
		public static event Func<CBLocation, bool> shouldDisplayMoreApps;
		public static event Action<CBLocation> didDisplayMoreApps;
		public static event Action<CBLocation, CBImpressionError> didFailToRecordClick;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
		public static event Action<CBLocation> didDismissRewardedVideo;
		public static event Action<CBLocation> didCloseRewardedVideo;
		public static event Action<CBLocation> didClickRewardedVideo;
		public static event Action<CBLocation> didCacheRewardedVideo;
		public static event Func<CBLocation, bool> shouldDisplayRewardedVideo;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;
		public static event Action<CBLocation> didDisplayRewardedVideo;
		public static event Action<CBLocation> didCacheInPlay;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInPlay;
		public static event Action didPauseClickForConfirmation;

		public static void cacheInterstitial(CBLocation location)
		{
			didCacheInterstitial?.Invoke(location);
		}

		public static void cacheMoreApps(CBLocation location)
		{
			didCacheMoreApps?.Invoke(location);
		}

		// With no one to ask, the ad is shown.
		public static void showInterstitial(CBLocation location)
		{
			if (shouldDisplayInterstitial == null || shouldDisplayInterstitial(location))
			{
				// Only the display event follows. The SDK raises the dismiss and close events
				// later, when the user closes the ad, which never happens here.
				didDisplayInterstitial?.Invoke(location);
			}
		}

		public static void showMoreApps(CBLocation location)
		{
			if (shouldDisplayMoreApps == null || shouldDisplayMoreApps(location))
			{
				didDisplayMoreApps?.Invoke(location);
			}
		}
	}
}
