/*
 * Maps the base adapter operations onto FlurryAndroid calls, translating the shared FlurryAdPlace
 * values into FlurryAdPlacement values on the way.
 */
using UnityEngine;

public class FlurryAndroidAdapter : BaseFlurryAdapter<FlurryAndroidAdapter>
{
	/// <summary>
	/// Starts the session only when the key string is non-empty; otherwise it logs a hint to set
	/// the key.
	/// </summary>
	public override void StartSession()
	{
		if (!string.IsNullOrEmpty("YOUR_FLURRY_API_KEY"))
		{
			FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY", true, false);
		}
		else
		{
			Debug.Log("FlurryAndroidAdapter: Set apiKey in Configs");
		}
	}

	public override void LogEvent(string eventName)
	{
		FlurryAndroid.logEvent(eventName);
	}

	/// <summary>
	/// EnableAds does nothing on this platform.
	/// </summary>
	public override void EnableAds(bool enableTestAds = false)
	{
		
	}
	
	public override void IsAdAvailableForSpace(string space, FlurryAdPlace adPlace)
	{
		FlurryAndroid.checkIfAdIsAvailable(space, AdPlaceToAdPlacement(adPlace), 1);
	}
	
	/// <summary>
	/// Ignores adPlace and always asks for the in-app placement, unlike FetchAndDisplayAdForSpace,
	/// which maps adPlace.
	/// </summary>
	public override void DisplayAdForSpace(string space, FlurryAdPlace adPlace)
	{
		FlurryAndroid.displayAd(space, FlurryAdPlacement.AD_PLACEMENT_IN_APP, 1000);
		Debug.Log("----------------------> DISPLAYING AD FOR SPACE !!!! <----------------------");
	}
	
	public override void FetchAdForSpace(string space, FlurryAdPlace adPlace)
	{
		FlurryAndroid.fetchAdsForSpace(space, AdPlaceToAdPlacement(adPlace));
		Debug.Log("----------------------> FETCHING AD FOR SPACE !!!! <----------------------");
	}
	
	public override void FetchAndDisplayAdForSpace(string space, FlurryAdPlace adPlace)
	{
		FlurryAndroid.displayAd(space, AdPlaceToAdPlacement(adPlace), 1);
	    Debug.Log("----------------------> DISPLAYING AD !!!! <----------------------");
	}
	
	public override void RemoveAd(string adSpace)
	{
		FlurryAndroid.removeAd(adSpace);
		Debug.Log("----------------------> REMOVING AD !!!! <----------------------");
	}
	
	/// <summary>
	/// Top maps to the top banner and Fullscreen to fullscreen; any other value keeps the in-app
	/// default assigned first.
	/// </summary>
	private FlurryAdPlacement AdPlaceToAdPlacement(FlurryAdPlace adPlace)
	{
		FlurryAdPlacement adPlacement = FlurryAdPlacement.AD_PLACEMENT_IN_APP;

		switch (adPlace)
		{
		case FlurryAdPlace.Top:
			adPlacement = FlurryAdPlacement.AD_PLACEMENT_BANNER_TOP;
			break;
		case FlurryAdPlace.Fullscreen:
			adPlacement = FlurryAdPlacement.AD_PLACEMENT_FULLSCREEN;
			break;
		}
	
		return adPlacement;
	}
}
