// The game played through the example's scene as a player plays it: buttons clicked by name, elements tapped at their screen points.
using System;
using System.Linq;
using Common.Util;
using UnityEngine;
using Xunit;

public class GameTests : TempFolders
{
	/// <summary>
	/// Shortcuts to the live singletons; Saved0 is the stored record of chapter 0, stage 0.
	/// </summary>
	static GameController Game => GameController.Instance;
	static string Window => WindowsController.Instance.ActivePath;
	static int Score => ChapterController.Instance.CurrentStage.Score;
	static ChapterController.Stage Saved0 => ChapterController.Instance.Chapters[0].Stages[0];

	/// <summary>
	/// Returns the first component of type T on any object in the scene, and throws if there is
	/// none.
	/// </summary>
	static T View<T>() where T : Component
	{
		return Host.AllObjects.Select(g => g.GetComponent<T>()).First(c => c != null);
	}

	/// <summary>
	/// Steps at most 500 frames and then asserts, so a condition that is never reached fails the
	/// test instead of hanging it.
	/// </summary>
	static void Until(Func<bool> done)
	{
		for (int i = 0; i < 500 && !done(); i++)
			Host.Step();
		Assert.True(done());
	}

	/// <summary>
	/// Walks from the main menu into stage n of chapter 0 by clicking buttons by name.
	/// </summary>
	static void Stage(int n)
	{
		Play.Click("StartButton");
		Play.Click("ChaptersButtons0");
		Play.Click("StagesButtons" + n);
	}

	/// <summary>
	/// Taps where the main camera projects the element, then steps until the element reports the
	/// hit.
	/// </summary>
	static void Hit(Element e)
	{
		Play.Tap(Camera.main.WorldToScreenPoint(e.transform.position));
		Until(() => e.IsReported);
	}

	/// <summary>
	/// Taps the top corners in turn, at x 0 and then x Screen.width. Each tap uses up a shot, and
	/// in these tests it leaves the score unchanged.
	/// </summary>
	static void Sky(int shots)
	{
		for (int i = 0; i < shots; i++)
			Play.Tap(new Vector3(i % 2 * Screen.width, Screen.height, 0));
	}

	/// <summary>Breaks the crystals left, then waits for the Win window to finish counting.</summary>
	static UIWinViewController Win()
	{
		foreach (Element c in Game.CurrentFigure.Crystals.Where(c => !c.IsReported))
			Hit(c);
		Until(() => Window == "/Win");
		UIWinViewController win = View<UIWinViewController>();
		Until(() => win.NextButton.gameObject.activeSelf);
		return win;
	}

	static int Active(UISprite[] sprites)
	{
		return sprites.Count(s => s.gameObject.activeSelf);
	}

	[Fact]
	public void WinningAStageCountsUpSavesStarsAndUnlocksTheNext()
	{
		// Start returns the saves folder, which is reused at the end to reload the progress.
		string saves = Play.Start();
		Stage(0);
		UIGameViewController hud = View<UIGameViewController>();
		Assert.Equal("/Game", Window);
		// The first stage shows the tutorial; stage 1 later does not.
		Assert.True(hud.TutorialWidget.gameObject.activeSelf);
		Hit(Game.CurrentFigure.Crystals[0]);
		Host.Step();
		Assert.Equal((500, "500"), (Score, hud.ScoresLabel.text));
		Hit(Game.CurrentFigure.Crystals[1]);
		Until(() => Window == "/Win");
		UIWinViewController win = View<UIWinViewController>();
		// Expects the count-up to add 2 × 200 to the score the two hits reached.
		int total = Score + 2 * 200;
		Host.Step();
		// One step into the count-up, the label is still below the score.
		Assert.True(int.Parse(win.ScoresLabel.text) < Score);
		Until(() => win.NextButton.gameObject.activeSelf);
		Assert.Equal(total + "", win.ScoresLabel.text);
		Assert.Equal(3, Active(win.StarsSprites));
		Assert.Equal((total, 3), (Saved0.Score, Saved0.Stars));
		Assert.False(win.NextChapterButton.gameObject.activeSelf);
		Play.Click("NextButton");
		Assert.Equal(("/Game", 1), (Window, Game.CurrentStageNumber));

		Play.Click("PauseButton");
		Play.Click("MainButton");
		Play.Click("StartButton");
		Play.Click("ChaptersButtons0");
		// On the stages screen, the stage just reached is tinted red.
		Assert.Equal(new Color(1, 0, 0), Play.Find<UIStageButton>("StagesButtons1").ButtonSprite.color);
		Play.Click("StagesButtons1");
		Assert.Equal(("/Game", 1), (Window, Game.CurrentStageNumber));
		Assert.False(hud.TutorialWidget.gameObject.activeSelf);

		// Quitting saves, and starting again on the same folder must restore the score and stars.
		Host.Broadcast("OnApplicationQuit");
		Play.Start(saves);
		Assert.Equal((total, 3), (Saved0.Score, Saved0.Stars));
	}

	[Fact]
	public void AKnockedBoxScoresAndShotsUsedUpLoseAndLooseLeadsToRestartAndMain()
	{
		Play.Start();
		Stage(0);
		// A box hit scores 100. The Sky taps after it leave the stage with one shot.
		Hit(Game.CurrentFigure.AllElements.First(e => e.EType == Element.ElementType.Box));
		Assert.Equal(100, Score);
		Sky(Game.CurrentFigure.ShotsCount - 2);
		Host.Step(100);
		Assert.Equal("/Game", Window);
		// Spending the last shot without breaking every crystal opens the loss window.
		Sky(1);
		Until(() => Window == "/Loose");
		Assert.False(Game.CurrentFigure.IsAllCrystalsDamaged);
		Assert.Equal(100, Score);

		Play.Click("RestartButton");
		Assert.Equal(("/Game", 0, 0), (Window, Game.CurrentStageNumber, Game.CurrentShots));
		// One tap past the limit is not counted, so shots stop at ShotsCount.
		Sky(Game.CurrentFigure.ShotsCount + 1);
		Assert.Equal(Game.CurrentFigure.ShotsCount, Game.CurrentShots);
		Until(() => Window == "/Loose");
		Play.Click("MainButton");
		Assert.Equal(("/Main", -1), (Window, Game.CurrentChapterNumber));
	}

	[Fact]
	public void LockedChapterAndStageChangeNothingAndTheNextChapterOpensAt60Stars()
	{
		Play.Start();
		Play.Click("StartButton");
		Play.Click("ChaptersButtons1");
		// Clicking the locked chapter 1 stays on the chapters screen, with chapter 0 selected and
		// one chapter of progress.
		Assert.Equal(("/Chapters", 0, 1), (Window, Game.CurrentSelectedChapterNumber, ChapterController.Instance.Chapters.Count));
		Play.Click("ChaptersButtons0");
		Play.Click("StagesButtons1");
		// Stage 1 of a fresh chapter is locked: the window does not change and no figure is
		// loaded.
		Assert.Equal(("/Stages", -1, 0), (Window, Game.CurrentChapterNumber, Game.CurrentStageNumber));
		Assert.True(Game.CurrentFigure == null);

		// Thirty stages of 2 stars add 60 stars, which open chapter 1. Opening it adds a second
		// chapter record, and chapter 1 plays its own track.
		for (int i = 0; i < 30; i++)
			ChapterController.Instance.Chapters[0].Stages.Add(new ChapterController.Stage { Score = 100, Stars = 2 });
		Play.Click("BackButton");
		Play.Click("ChaptersButtons1");
		Assert.Equal(("/Stages", 1, 2), (Window, Game.CurrentSelectedChapterNumber, ChapterController.Instance.Chapters.Count));
		Play.Click("StagesButtons0");
		Assert.Equal(("/Game", 1), (Window, Game.CurrentChapterNumber));
		Assert.True(Play.Find<AudioSource>("Chapter1").isPlaying);
	}

	[Fact]
	public void PauseStopsTimeAndContinueRestartAndMainLeaveIt()
	{
		Play.Start();
		// An empty stage record unlocks stage 1.
		ChapterController.Instance.Chapters[0].Stages.Add(new ChapterController.Stage());
		Stage(1);
		Hit(Game.CurrentFigure.Crystals[0]);
		Host.Step(100); // past the shot's slow-mo, which overrides the pause's time scale
		Play.Click("PauseButton");
		UIPauseViewController pause = View<UIPauseViewController>();
		Assert.Equal(("/Pause", 0f), (Window, Time.timeScale));
		// The labels count chapters and stages from 1.
		Assert.Equal(("1", "2"), (pause.CurrentChapterLabel.text, pause.CurrentLevelLabel.text));
		// A tap while paused fires no shot.
		Play.Tap(Camera.main.WorldToScreenPoint(Game.CurrentFigure.Crystals[1].transform.position));
		Assert.Equal(1, Game.CurrentShots);

		Play.Click("ContinueButton");
		Assert.Equal(("/Game", 1f), (Window, Time.timeScale));
		Play.Click("PauseButton");
		Play.Click("RestartButton");
		// Restart keeps the stage but clears the score and shots and restores time.
		Assert.Equal(("/Game", 1, 0, 0, 1f), (Window, Game.CurrentStageNumber, Score, Game.CurrentShots, Time.timeScale));

		// The track is stopped by hand, which shows that going back to the menu starts it again.
		AudioSource music = Play.Find<AudioSource>("Chapter0");
		music.Stop();
		Play.Click("PauseButton");
		Play.Click("MainButton");
		Assert.Equal(("/Main", -1, 1f), (Window, Game.CurrentChapterNumber, Time.timeScale));
		Assert.True(music.isPlaying);
		Assert.True(Game.CurrentFigure == null);
	}

	[Fact]
	public void StarsFollowTheRimsAndBallsCountTheShotsLeft()
	{
		Play.Start();
		Stage(0);
		Figure f = Game.CurrentFigure;
		// 0 gives 0 stars, any score from 1 to Star2Rim - 1 gives 1, Star2Rim up to Star3Rim - 1
		// gives 2, and Star3Rim gives 3.
		int[] scores = { 0, 1, f.Star2Rim - 1, f.Star2Rim, f.Star3Rim - 1, f.Star3Rim };
		Assert.Equal(new[] { 0, 1, 1, 2, 2, 3 }, scores.Select(Game.CheckStars));
		Sky(1);
		// After one shot, three ball sprites are still shown.
		Assert.Equal(3, Active(View<UIGameViewController>().BallsSprites));
	}

	[Fact]
	public void MenuSwitchesSoundMusicAndControlsAndKeepsThem()
	{
		string saves = Play.Start();
		Play.Click("SoundButton");
		Play.Click("SideControlButton");
		// Sound is off and side control on, while music keeps its default of on.
		AssertMenu(false, true, true);
		Host.Broadcast("OnApplicationQuit");
		Play.Start(saves);
		AssertMenu(false, true, true);
		Play.Click("SoundButton");
		Play.Click("MusicButton");
		Play.Click("DownControlButton");
		// Sound is back on and music off, and choosing down control turns side control off.
		AssertMenu(true, false, false);
	}

	/// <summary>
	/// Checks each switch against the saved settings and the menu icons, checks whether Chapter0
	/// plays, and checks that exactly one control label is shown.
	/// </summary>
	static void AssertMenu(bool sound, bool music, bool side)
	{
		UIMainViewController menu = View<UIMainViewController>();
		SettingsController.Settings s = SettingsController.Instance.SettingsData;
		Assert.Equal((sound, music, side), (s.IsSoundEnabled, s.IsMusicEnabled, s.IsSideControlEnabled));
		Assert.Equal((sound ? "Icon_SoundOn" : "Icon_SoundOff", music ? "Icon_MusicOn" : "Icon_MusicOff"), (menu.SoundSprite.spriteName, menu.MusicSprite.spriteName));
		Assert.Equal(music, Play.Find<AudioSource>("Chapter0").isPlaying);
		Assert.Equal((side, !side), (menu.SideControlEnabledLabel.gameObject.activeSelf, menu.DownControlEnabledLabel.gameObject.activeSelf));
	}

	[Fact]
	public void BeatingARecordShowsItAndReportsTheTotalToTheLeaderboardAndLeavingMidCountKeepsTheWin()
	{
		Play.Start();
		Stage(0);
		// Two wasted shots make the first win worth 2 stars.
		Sky(2);
		UIWinViewController win = Win();
		int first = Saved0.Score;
		Assert.Equal(2, Saved0.Stars);
		Assert.False(win.NewRecordWidget.gameObject.activeSelf);

		Play.Click("RestartButton");
		// Replaying without wasted shots beats the record. The widget shows the old best, and the
		// beaten count becomes 1.
		Win();
		Assert.True(Saved0.Score > first);
		Assert.Equal(3, Saved0.Stars);
		Assert.True(win.NewRecordWidget.gameObject.activeSelf);
		Assert.Equal(first + "", win.NewRecordLabel.text);
		Assert.Equal(1, StatisticsController.Instance.StatisticsData.RecordBeated);
		// The board fetched by its id holds the chapters' total score under the category key.
		GameCenterController.Adapter.GetLeaderboards(new[] { "YOUR_LEADERBOARD_ID_1" });
		Leaderboard board = GameCenterController.Adapter.Leaderboards["crystalhit.leaderboard.1"];
		Assert.Equal("YOUR_LEADERBOARD_ID_1", board.Title);
		Assert.Contains(board.LeaderboardScores, s => s.Value == ChapterController.Instance.TotalScore && s.Category == "crystalhit.leaderboard.1");

		Play.Click("NextButton");
		foreach (Element c in Game.CurrentFigure.Crystals)
			Hit(c);
		Until(() => Window == "/Win");
		// Leaving for the menu mid count-up, before NextButton appears, must still save stage 1,
		// which gives two stage records.
		Assert.False(win.NextButton.gameObject.activeSelf);
		Play.Click("MainButton");
		Assert.Equal(2, ChapterController.Instance.Chapters[0].Stages.Count);
	}
}
