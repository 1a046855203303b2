/*
 * Provides a no-op adapter: the overridden operations do nothing, while FetchAdForSpace and
 * IsAdAvailableForSpace are not overridden and still reach the throwing base versions.
 */
using UnityEngine;

public class FlurryStubAdapter : BaseFlurryAdapter<FlurryStubAdapter>
{
   	protected override void Start()
	{
		base.Start();
	}

	public override void StartSession()
	{
	}

	public override void LogEvent(string eventName)
	{
	}

	public override void EnableAds(bool enableTestAds = false)
	{
	}

	public override void FetchAndDisplayAdForSpace(string space, FlurryAdPlace adPlace)
	{
	}

	public override void DisplayAdForSpace(string space, FlurryAdPlace adPlace)
	{
	}

	public override void RemoveAd(string adSpace)
	{
	}
}
