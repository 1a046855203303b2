// Stand-in for the Flurry analytics and ads plug-in (Android): each call only logs itself.
using UnityEngine;

public enum FlurryAdPlacement
{
	AD_PLACEMENT_IN_APP,
	AD_PLACEMENT_BANNER_TOP,
	AD_PLACEMENT_FULLSCREEN
}

public static class FlurryAndroid
{
	public static void onStartSession(string apiKey, bool initializeAds, bool enableTestAds)
	{
		Log("onStartSession", apiKey, initializeAds, enableTestAds);
	}

	public static void logEvent(string eventName)
	{
		Log("logEvent", eventName);
	}

	public static void checkIfAdIsAvailable(string adSpace, FlurryAdPlacement placement, long timeout)
	{
		Log("checkIfAdIsAvailable", adSpace, placement, timeout);
	}

	public static void fetchAdsForSpace(string adSpace, FlurryAdPlacement placement)
	{
		Log("fetchAdsForSpace", adSpace, placement);
	}

	public static void displayAd(string adSpace, FlurryAdPlacement placement, long timeout)
	{
		Log("displayAd", adSpace, placement, timeout);
	}

	public static void removeAd(string adSpace)
	{
		Log("removeAd", adSpace);
	}

	private static void Log(string method, params object[] args)
	{
		// Only logs; no call reaches the Flurry plug-in.
		Debug.Log("FlurryAndroid." + method + "(" + string.Join(", ", args) + ")");
	}
}
