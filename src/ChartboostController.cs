/*
 * Wraps the Chartboost SDK for the default location. It caches an interstitial and the More Apps
 * page at start, shows them on request, and caches a fresh interstitial each time one is
 * displayed. Its handlers are attached to the SDK's static events while the component is enabled
 * and detached when it is disabled, so events reach it only in that span. Most handlers only log;
 * the cache handler also raises IsInterstitialLoaded, and the should-display callbacks always
 * allow display.
 */
using ChartboostSDK;
using UnityEngine;

public class ChartboostController : MonoBehaviour 
{

	/// <summary>
	/// Assigned in Awake, so the most recently woken instance replaces any earlier one.
	/// </summary>
	public static ChartboostController Instance = null;

	#region fields

	/// <summary>
	/// Set to true in didCacheInterstitial and never set back to false by this class.
	/// </summary>
	[HideInInspector]
	public bool IsInterstitialLoaded = false;
	#endregion

	void Awake() {
		Instance = this;
	}

	/// <summary>
	/// The SDK events are static, so these handlers must be detached in OnDisable; otherwise a
	/// disabled or destroyed controller would keep receiving callbacks.
	/// </summary>
	void OnEnable() {
		// Listen to all impression-related events
		Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
		Chartboost.didDismissInterstitial += didDismissInterstitial;
		Chartboost.didCloseInterstitial += didCloseInterstitial;
		Chartboost.didClickInterstitial += didClickInterstitial;
		Chartboost.didCacheInterstitial += didCacheInterstitial;
		Chartboost.shouldDisplayInterstitial += shouldDisplayInterstitial;
		Chartboost.didDisplayInterstitial += didDisplayInterstitial;
		Chartboost.didFailToLoadMoreApps += didFailToLoadMoreApps;
		Chartboost.didDismissMoreApps += didDismissMoreApps;
		Chartboost.didCloseMoreApps += didCloseMoreApps;
		Chartboost.didClickMoreApps += didClickMoreApps;
		Chartboost.didCacheMoreApps += didCacheMoreApps;
		Chartboost.shouldDisplayMoreApps += shouldDisplayMoreApps;
		Chartboost.didDisplayMoreApps += didDisplayMoreApps;
		Chartboost.didFailToRecordClick += didFailToRecordClick;
		Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
		Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
		Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
		Chartboost.didClickRewardedVideo += didClickRewardedVideo;
		Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
		Chartboost.shouldDisplayRewardedVideo += shouldDisplayRewardedVideo;
		Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
		Chartboost.didDisplayRewardedVideo += didDisplayRewardedVideo;
		Chartboost.didCacheInPlay += didCacheInPlay;
		Chartboost.didFailToLoadInPlay += didFailToLoadInPlay;
		Chartboost.didPauseClickForConfirmation += didPauseClickForConfirmation;
	}

	/// <summary>
	/// Mirrors OnEnable handler for handler; a handler added there but not removed here would stay
	/// attached to the static events.
	/// </summary>
	void OnDisable() {
		// Remove event handlers
		Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
		Chartboost.didDismissInterstitial -= didDismissInterstitial;
		Chartboost.didCloseInterstitial -= didCloseInterstitial;
		Chartboost.didClickInterstitial -= didClickInterstitial;
		Chartboost.didCacheInterstitial -= didCacheInterstitial;
		Chartboost.shouldDisplayInterstitial -= shouldDisplayInterstitial;
		Chartboost.didDisplayInterstitial -= didDisplayInterstitial;
		Chartboost.didFailToLoadMoreApps -= didFailToLoadMoreApps;
		Chartboost.didDismissMoreApps -= didDismissMoreApps;
		Chartboost.didCloseMoreApps -= didCloseMoreApps;
		Chartboost.didClickMoreApps -= didClickMoreApps;
		Chartboost.didCacheMoreApps -= didCacheMoreApps;
		Chartboost.shouldDisplayMoreApps -= shouldDisplayMoreApps;
		Chartboost.didDisplayMoreApps -= didDisplayMoreApps;
		Chartboost.didFailToRecordClick -= didFailToRecordClick;
		Chartboost.didFailToLoadRewardedVideo -= didFailToLoadRewardedVideo;
		Chartboost.didDismissRewardedVideo -= didDismissRewardedVideo;
		Chartboost.didCloseRewardedVideo -= didCloseRewardedVideo;
		Chartboost.didClickRewardedVideo -= didClickRewardedVideo;
		Chartboost.didCacheRewardedVideo -= didCacheRewardedVideo;
		Chartboost.shouldDisplayRewardedVideo -= shouldDisplayRewardedVideo;
		Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
		Chartboost.didDisplayRewardedVideo -= didDisplayRewardedVideo;
		Chartboost.didCacheInPlay -= didCacheInPlay;
		Chartboost.didFailToLoadInPlay -= didFailToLoadInPlay;
		Chartboost.didPauseClickForConfirmation -= didPauseClickForConfirmation;
	}

	/// <summary>
	/// Runs after OnEnable has attached the handlers, so didCacheInterstitial is already listening
	/// when these loads finish.
	/// </summary>
	private void Start() 
	{
		Chartboost.cacheMoreApps(CBLocation.Default);

		Chartboost.cacheInterstitial (CBLocation.Default);
	}

	public void ShowMoreApps()
	{
		Chartboost.showMoreApps (CBLocation.Default);
	}

	/// <summary>
	/// Requests a new interstitial; it is called from didDisplayInterstitial so the next one loads
	/// while the current one is on screen.
	/// </summary>
	private void CachFullScreenAD()
	{
		Chartboost.cacheInterstitial (CBLocation.Default);
	}

	/// <summary>
	/// Logs, then asks the SDK to show an interstitial at the default location.
	/// </summary>
	public void ShowFullScreenAD()
	{
		Debug.Log ("SHOWING FULL SCREEN AD");

		Chartboost.showInterstitial (CBLocation.Default);
	}

	#region Full Screen Delegates
	/// <summary>
	/// Full-screen handlers: only caching and displaying change state; a failed load is logged and
	/// no retry is requested here.
	/// </summary>
	void didFailToLoadInterstitial(CBLocation location, CBImpressionError error) 
	{
		Debug.Log(string.Format("Loading full screen AD failed with error: {0} at location {1}", error, location));
	}

	void didDismissInterstitial(CBLocation location)
	{
		Debug.Log("Full screen AD dismissed at location: " + location);
	}

	void didCloseInterstitial(CBLocation location) 
	{
		Debug.Log("Full screen AD closed at location: " + location);
	}

	void didClickInterstitial(CBLocation location) 
	{
		Debug.Log("Full screen AD clicked at location: " + location);
	}
	
	void didCacheInterstitial(CBLocation location) 
	{
		IsInterstitialLoaded = true;

		Debug.Log("Full screen AD cached to location: " + location);
	}

	/// <summary>
	/// Always returns true, so this class never vetoes an interstitial.
	/// </summary>
	bool shouldDisplayInterstitial(CBLocation location) 
	{
		Debug.Log("shouldDisplayInterstitial: " + location);

		return true;
	}
	
	/// <summary>
	/// Caching again here keeps one interstitial queued after each display, so repeated
	/// ShowFullScreenAD calls have something to show.
	/// </summary>
	void didDisplayInterstitial(CBLocation location) 
	{
		Debug.Log("Full screen AD shown at location: " + location);

		CachFullScreenAD ();
	}
	#endregion

	#region More Apps Delegates
	/// <summary>
	/// More Apps handlers only log; nothing caches the page again after it is displayed, unlike
	/// interstitials.
	/// </summary>
	void didFailToLoadMoreApps(CBLocation location, CBImpressionError error) 
	{
		Debug.Log(string.Format("Failed to load more apps with error: {0} at location: {1}", error, location));
	}

	void didDismissMoreApps(CBLocation location) 
	{
		Debug.Log(string.Format("didDismissMoreApps at location: {0}", location));
	}

	void didCloseMoreApps(CBLocation location) 
	{
		Debug.Log(string.Format("didCloseMoreApps at location: {0}", location));
	}

	void didClickMoreApps(CBLocation location) 
	{
		Debug.Log(string.Format("didClickMoreApps at location: {0}", location));
	}

	void didCacheMoreApps(CBLocation location) 
	{
		Debug.Log(string.Format("didCacheMoreApps at location: {0}", location));
	}

	/// <summary>
	/// Always allows the More Apps page to display.
	/// </summary>
	bool shouldDisplayMoreApps(CBLocation location)
	{
		Debug.Log(string.Format("shouldDisplayMoreApps at location: {0}", location));
		return true;
	}

	void didDisplayMoreApps (CBLocation location)
	{
		Debug.Log ("didDisplayMoreApps: " + location);
	}

	/// <summary>
	/// Logs click-recording failures without retrying.
	/// </summary>
	void didFailToRecordClick(CBLocation location, CBImpressionError error) 
	{
		Debug.Log(string.Format("didFailToRecordClick: {0} at location: {1}", error, location));
	}
	#endregion

	#region Rewarded Video Delegates
	/// <summary>
	/// Rewarded-video handlers only log; this class never caches or shows a rewarded video itself.
	/// </summary>
	void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error) 
	{
		Debug.Log(string.Format("didFailToLoadRewardedVideo: {0} at location {1}", error, location));
	}

	void didDismissRewardedVideo(CBLocation location) 
	{
		Debug.Log("didDismissRewardedVideo: " + location);
	}

	void didCloseRewardedVideo(CBLocation location) 
	{
		Debug.Log("didCloseRewardedVideo: " + location);
	}

	void didClickRewardedVideo(CBLocation location) 
	{
		Debug.Log("didClickRewardedVideo: " + location);
	}

	void didCacheRewardedVideo(CBLocation location) 
	{
		Debug.Log("didCacheRewardedVideo: " + location);
	}

	bool shouldDisplayRewardedVideo(CBLocation location) 
	{
		Debug.Log("shouldDisplayRewardedVideo: " + location);

		return true;
	}
	
	/// <summary>
	/// The reward amount is only logged; no currency or progress is granted here.
	/// </summary>
	void didCompleteRewardedVideo(CBLocation location, int reward) 
	{
		Debug.Log(string.Format("didCompleteRewardedVideo: reward {0} at location {1}", reward, location));
	}

	void didDisplayRewardedVideo (CBLocation location)
	{
		Debug.Log ("didDisplayRewardedVideo: " + location);
	}
	#endregion

	#region In Play Delegates
	/// <summary>
	/// In-play handlers only log; this class never requests in-play ads.
	/// </summary>
	void didCacheInPlay(CBLocation location)
	{
		Debug.Log ("didCacheInPlay called: " + location);
	}

	void didFailToLoadInPlay(CBLocation location, CBImpressionError error)
	{
		Debug.Log(string.Format("didFailToLoadInPlay: {0} at location: {1}", error, location));
	}

	/// <summary>
	/// Logs only; it takes no parameters, unlike the other handlers.
	/// </summary>
	void didPauseClickForConfirmation() 
	{
		Debug.Log ("didPauseClickForConfirmation called");
	}
	#endregion

}
