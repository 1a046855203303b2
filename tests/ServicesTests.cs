// The ad, analytics, sign-in and review jobs through the game's controllers on the service stand-ins.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Common.Util;
using Renromex;
using Xunit;

/// <summary>
/// Inherits TempFolders, so every saves folder that Play.Start creates is deleted after each test.
/// </summary>
public class ServicesTests : TempFolders
{
	/// <summary>
	/// Reads a private static field of PlayGameServices by reflection, writing it first when a
	/// value is given; a null value can only read, never clear, the field.
	/// </summary>
	static object PlayGames(string field, object value = null)
	{
		FieldInfo f = typeof(PlayGameServices).GetField(field, BindingFlags.NonPublic | BindingFlags.Static);
		if (value != null)
			f.SetValue(null, value);
		return f.GetValue(null);
	}

	[Fact]
	public void ChartboostCachesBothAtStartShowsAndCachesAgainAfterShowing()
	{
		// At start, the more-apps page is cached at location Default and an interstitial is
		// loaded.
		string log = Play.Output(() => Play.Start());
		ChartboostController ads = ChartboostController.Instance;
		Assert.Contains("didCacheMoreApps at location: Default", log);
		Assert.True(ads.IsInterstitialLoaded);

		Assert.Contains("didDisplayMoreApps: Default", Play.Output(ads.ShowMoreApps));
		// The flag is cleared before showing, so the later true shows that displaying a
		// full-screen ad caches the next one.
		ads.IsInterstitialLoaded = false;
		Assert.Contains("Full screen AD shown at location: Default", Play.Output(ads.ShowFullScreenAD));
		Assert.True(ads.IsInterstitialLoaded);
	}

	[Fact]
	public void FlurryStartsASessionAndForwardsEventsAndAds()
	{
		string log = Play.Output(() =>
		{
			Play.Start();
			FlurryAndroidAdapter flurry = FlurryController.Instance;
			flurry.LogEvent("StageWon");
			flurry.IsAdAvailableForSpace("S1", FlurryAdPlace.Top);
			flurry.FetchAdForSpace("S2", FlurryAdPlace.Fullscreen);
			flurry.FetchAndDisplayAdForSpace("S3", FlurryAdPlace.Bottom);
			flurry.DisplayAdForSpace("S4", FlurryAdPlace.Top);
			flurry.RemoveAd("S5");
		});
		Assert.Contains("FlurryAndroid.onStartSession(YOUR_FLURRY_API_KEY, True, False)", log);
		Assert.Contains("FlurryAndroid.logEvent(StageWon)", log);
		// Each place maps to a Flurry placement constant; fetch-and-display passes 1 as the last
		// argument, while a plain display passes 1000.
		Assert.Contains("FlurryAndroid.checkIfAdIsAvailable(S1, AD_PLACEMENT_BANNER_TOP, 1)", log);
		Assert.Contains("FlurryAndroid.fetchAdsForSpace(S2, AD_PLACEMENT_FULLSCREEN)", log);
		Assert.Contains("FlurryAndroid.displayAd(S3, AD_PLACEMENT_IN_APP, 1)", log);
		Assert.Contains("FlurryAndroid.displayAd(S4, AD_PLACEMENT_IN_APP, 1000)", log);
		Assert.Contains("FlurryAndroid.removeAd(S5)", log);
	}

	[Fact]
	public void PlayGamesSignsInAtStartScoresTheNamedBoardAndUnlocksNothingSignedOut()
	{
		// Sign-in is forced off before Start, so IsAuthenticated shows that Start signs in by
		// itself.
		PlayGames("signedIn", false);
		Play.Start();
		PlayGameServicesAdapter adapter = GameCenterController.Adapter;
		Assert.True(adapter.IsAuthenticated);
		GameController.Instance.ReportScore(2, 4242);
		adapter.GetLeaderboards(new[] { "YOUR_LEADERBOARD_ID_2" });
		// The score for board 2 is found under the named board crystalhit.leaderboard.2 after
		// fetching by its ID.
		Assert.Contains(adapter.Leaderboards["crystalhit.leaderboard.2"].LeaderboardScores, s => s.Value == 4242);

		List<string> unlocked = (List<string>)PlayGames("achievements");
		unlocked.Clear();
		PlayGames("signedIn", false);
		adapter.ReportAchievement("crystalhit.achievement.2", 100f);
		Assert.Empty(unlocked);
	}

	[Fact]
	public void SettingsAsksForAReviewFirstThenOnlyAfterTheDelay()
	{
		const string asked = "EtceteraAndroid.askForReviewNow";
		string saves = null;
		// A first start on a fresh folder asks for a review; restarting on the same saves does
		// not.
		Assert.Contains(asked, Play.Output(() => saves = Play.Start()));
		Assert.DoesNotContain(asked, Play.Output(() => Play.Start(saves)));

		SettingsController.Settings data = SettingsController.Instance.SettingsData;
		// Setting the last review date just past the delay makes CheckReviewTimer ask again and
		// reset the date to now.
		data.ReviewLastDate = DateTime.Now.AddDays(-data.ReviewDelay - 0.1);
		Assert.Contains(asked, Play.Output(SettingsController.Instance.CheckReviewTimer));
		Assert.True(DateTime.Now.Subtract(data.ReviewLastDate).TotalMinutes < 1);
	}
}
