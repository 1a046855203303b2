/*
 * Defines the shared surface of an analytics and ads adapter: virtual operations that subclasses
 * override per platform, plus callback methods that turn incoming ad notifications into C# events.
 * Each operation here throws MissingMemberException, so any one a subclass leaves alone fails
 * loudly when called. The callback methods pass an ad space string straight through to their
 * event's subscribers.
 */
using System;

public class BaseFlurryAdapter<T> : Singleton<T> where T : class
{
    #region Instance

	#endregion

	#region Dependency injections

	#endregion

	#region Inspector variables
	
	#endregion
	
	#region Public properties
	
	#endregion

	private static bool IsFlurryStarted;

    #region Unity lifecycle
    #endregion

    #region Public methods
	public virtual void StartSession()
	{
		throw new MissingMemberException();
	}

	public virtual void LogEvent(string eventName)
	{
		throw new MissingMemberException();
	}

	public virtual void EnableAds(bool enableTestAds = false)
	{
		throw new MissingMemberException();
	}
	
	public virtual void FetchAdForSpace(string space, FlurryAdPlace adPlace)
	{
		throw new MissingMemberException();	
	}
	
	public virtual void IsAdAvailableForSpace(string space, FlurryAdPlace adPlace)
	{
		throw new MissingMemberException();	
	}
	
	public virtual void FetchAndDisplayAdForSpace(string space, FlurryAdPlace adPlace)
	{
		throw new MissingMemberException();	
	}
	
	public virtual void DisplayAdForSpace(string space, FlurryAdPlace adPlace)
	{
		throw new MissingMemberException();
	}

	public virtual void RemoveAd(string adSpace)
	{
		throw new MissingMemberException();	
	}
    #endregion

    #region Private methods
	#endregion

    #region Event handlers
	public event Action<string> OnAdAvailableForSpaceEvent;

	public event Action<string> OnAdNotAvailableForSpaceEvent;
	
	public event Action<string> OnVideoDidFinishEvent;

	public event Action<string> OnSpaceDidReceiveAdEvent;
	
	public event Action<string> OnSpaceDidFailToReceiveAdEvent;
	
	public event Action<string> OnSpaceDidFailToRenderEvent;
	
	/// <summary>
	/// Unlike the other events this one is static, so it is shared per closed generic type. All
	/// BaseFlurryAdapter&lt;FlurryAndroidAdapter&gt; instances share one, separate from the stub
	/// adapter's.
	/// </summary>
	public static event Action<string> OnApplicationExitEvent;
	
	/// <summary>
	/// The null check matters: invoking an event with no subscribers would throw
	/// NullReferenceException, so a notification with no listener is dropped.
	/// </summary>
	public void OnAdAvailableForSpace(string adSpace)
	{
		if (OnAdAvailableForSpaceEvent != null)
			OnAdAvailableForSpaceEvent.Invoke(adSpace);
	}
	
	public void OnAdNotAvailableForSpace(string adSpace)
	{
		if (OnAdNotAvailableForSpaceEvent != null)
			OnAdNotAvailableForSpaceEvent.Invoke(adSpace);
	}
	
	public void OnVideoDidFinish(string adSpace)
	{
		if (OnVideoDidFinishEvent != null)
			OnVideoDidFinishEvent.Invoke(adSpace);
	}

	public void OnSpaceDidReceiveAd(string adSpace)
	{
		if (OnSpaceDidReceiveAdEvent != null)
			OnSpaceDidReceiveAdEvent.Invoke(adSpace);	
	}
	
	public void OnSpaceDidFailToReceiveAd(string adSpace)
	{
		if (OnSpaceDidFailToReceiveAdEvent != null)
			OnSpaceDidFailToReceiveAdEvent.Invoke(adSpace);	
	}
	
	public void OnSpaceDidFailToRender(string adSpace)
	{
		if (OnSpaceDidFailToRenderEvent != null)
			OnSpaceDidFailToRenderEvent.Invoke(adSpace);	
	}

	/// <summary>
	/// Raises the static exit event, so subscribers attached through any instance of this closed
	/// type receive it.
	/// </summary>
	public void OnApplicationExit(string adSpace)
	{
		if (OnApplicationExitEvent != null)
			OnApplicationExitEvent.Invoke(adSpace);
	}
    #endregion
}
