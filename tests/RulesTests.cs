// The rules behind dialogs, windows, progress, statistics, sound and music, on the example's scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Renromex;
using UnityEngine;
using Xunit;
using Stats = StatisticsController.Statistics;

public class RulesTests : TempFolders
{
	/// <summary>
	/// Runs the action and keeps only the lines that a starting source prints. It drops their
	/// eight-character prefix and joins the names with spaces, so an empty result means nothing
	/// played.
	/// </summary>
	static string Audio(Action action)
	{
		return string.Join(" ", Play.Output(action).Split('\n').Where(l => l.StartsWith("[audio] ")).Select(l => l.Substring(8).Trim()));
	}

	/// <summary>
	/// Replaces all progress with one chapter holding one stage of score 100 per star count given.
	/// </summary>
	static void SetProgress(params int[] stars)
	{
		ChapterController.Instance.Chapters = new List<ChapterController.Chapter>
		{
			new ChapterController.Chapter { Stages = stars.Select(s => new ChapterController.Stage { Score = 100, Stars = s }).ToList() }
		};
	}

	static bool Active(Component c)
	{
		return c.gameObject.activeSelf;
	}

	[Fact]
	public void DialogShowsFilledOkKeepsItAndCancelHidesAll()
	{
		Play.Start();
		int ok = 0, cancel = 0;
		DialogWindowController.Instance.ShowDialog("/Dialog", "Title", "Text", "Icon", "Yes", "No", () => ok++, () => cancel++, null);
		UIDialogViewController view = (UIDialogViewController)DialogWindowController.Instance.ActiveWindowObject;
		Assert.Equal(new[] { "Title", "Text", "Icon", "Yes", "No" }, new[] { view.Title.text, view.Description.text, view.ImageSprite.spriteName, view.OkButtonLabel.text, view.CancelButtonLabel.text });

		// Ok runs its action but leaves the dialog shown; Cancel runs its own action and hides it.
		Play.Click("OkButton");
		Assert.Equal((1, 0, true), (ok, cancel, Active(view)));
		Play.Click("CancelButton");
		Assert.Equal((1, 1, false), (ok, cancel, Active(view)));
	}

	[Fact]
	public void DialogsQueueMakesTheCompletionTheOkAction()
	{
		Play.Start();
		int done = 0;
		// The completion given to the queue is what Ok runs.
		DialogsQueueWindowController.Instance.ShowDialog("/Dialog", () => done++, null);
		Play.Click("OkButton");
		Assert.Equal(1, done);
	}

	/// <summary>
	/// Makes a child window whose view is its own object.
	/// </summary>
	static ViewController Window(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		ViewController view = go.AddComponent<ViewController>();
		view.WindowGameObject = go;
		return view;
	}

	[Fact]
	public void WindowsGetNestedPathsThroughContainersShowOneRouteAndPassTheParameterToItsEnd()
	{
		// The tree is built while inactive and is activated after the controller is added; the
		// paths are checked after one step.
		Host.Reset();
		GameObject root = new GameObject("UI");
		root.SetActive(false);
		ViewController a = Window("A", root), b = Window("B", a.gameObject), c = Window("C", a.gameObject), d = Window("D", root);
		GameObject box = new GameObject("Box");
		box.transform.parent = root.transform;
		ViewController e = Window("E", box);
		WindowsController windows = root.AddComponent<WindowsController>();
		root.SetActive(true);
		Host.Step();
		// A window under a window extends that window's path, and a plain container such as Box
		// adds its name too.
		Assert.Equal(new[] { "/A", "/A/B", "/A/C", "/D", "/Box/E" }, new[] { a, b, c, d, e }.Select(v => v.WindowPath));

		windows.ShowWindow("/D", 3);
		Assert.Equal(3, d.Parameter);
		// Showing /A/B activates each window on the route and hides the rest. It gives 5 only to B
		// and clears the 3 that D held.
		windows.ShowWindow("/A/B", 5);
		Assert.Equal(new[] { true, true, false, false }, new[] { a, b, c, d }.Select(Active));
		Assert.Equal(new object[] { null, 5, null, null }, new[] { a, b, c, d }.Select(v => v.Parameter));
		Assert.Same(b, windows.ActiveWindowObject);

		string shown = null;
		windows.OnWindowChangedEvent += path => shown = path;
		windows.ShowWindow("/Box/E");
		Assert.Equal(("/Box/E", true), (shown, Active(e)));
		// Box is not a window, so the listener keeps the last path and no window is active.
		windows.ShowWindow("/Box", 1);
		Assert.Equal("/Box/E", shown);
		Assert.Null(windows.ActiveWindowObject);
	}

	[Fact]
	public void ComputeProgressKeepsTheBestAndIsSavedAcrossRestarts()
	{
		string saves = Play.Start();
		ChapterController progress = ChapterController.Instance;
		// Returns the record beaten, or 0 otherwise. A new stage gives 0, 1500 over 1000 gives
		// 1000, and an equal 1500 gives 0. Fewer stars never lower the 3 already kept.
		Assert.Equal(0, progress.ComputeProgress(0, 0, 1000, 2));
		// Stage 5 of a one-stage chapter is stored as that chapter's second stage.
		Assert.Equal(0, progress.ComputeProgress(0, 5, 400, 1));
		Assert.Equal(1000, progress.ComputeProgress(0, 0, 1500, 3));
		Assert.Equal(0, progress.ComputeProgress(0, 0, 1500, 1));
		// A new chapter index adds a chapter.
		Assert.Equal(0, progress.ComputeProgress(1, 0, 700, 2));

		Play.Start(saves);
		List<ChapterController.Chapter> chapters = ChapterController.Instance.Chapters;
		Assert.Equal(new[] { 2, 1 }, chapters.Select(ch => ch.Stages.Count));
		Assert.Equal(new[] { 1500, 3, 400, 1, 700, 2 }, chapters.SelectMany(ch => ch.Stages).SelectMany(s => new[] { s.Score, s.Stars }));
	}

	/// <summary>
	/// 30 stages at 1 star (30 stars) lock the next chapter with Collect shown. 29 stages at 3
	/// stars (87 stars) lock it without Collect. 30 stages at 2 stars (60 stars) open it.
	/// </summary>
	[Theory]
	[InlineData(30, 1, true, true, false)]
	[InlineData(29, 3, true, false, false)]
	[InlineData(30, 2, false, false, true)]
	public void ChapterButtonAfterTheLastIsLockedCollectOrOpen(int stages, int stars, bool locked, bool collect, bool open)
	{
		Play.Start();
		SetProgress(Enumerable.Repeat(stars, stages).ToArray());
		WindowsController.Instance.ShowWindow("/Chapters");
		UIChapterButton first = Play.Find<UIChapterButton>("ChaptersButtons0"), next = Play.Find<UIChapterButton>("ChaptersButtons1");
		Assert.Equal((locked, collect, open, false), (Active(next.LockedWidget), Active(next.CollectWidget), Active(next.OpenWidget), Active(next.StarCounterWidget)));
		// The next chapter's button stays grey in every row.
		Assert.Equal(new Color(90f / 255f, 90f / 255f, 90f / 255f), next.ButtonSprite.color);
		Assert.Equal((false, false, false, true), (Active(first.LockedWidget), Active(first.CollectWidget), Active(first.OpenWidget), Active(first.StarCounterWidget)));
		Assert.Equal((stages * stars).ToString(), first.ChapterStarsLabel.text);
		Assert.Equal("0", next.ChapterStarsLabel.text);
	}

	[Fact]
	public void StagesAreTintedAndShowTheirStars()
	{
		Play.Start();
		// Two stages are played. They are green, the first unplayed stage is red and later ones
		// are grey. Stars are lit as earned, and backgrounds show only on played stages.
		SetProgress(3, 1);
		GameController.Instance.CurrentSelectedChapterNumber = 0;
		WindowsController.Instance.ShowWindow("/Stages");
		UIStageButton[] buttons = Enumerable.Range(0, 4).Select(i => Play.Find<UIStageButton>("StagesButtons" + i)).ToArray();
		Color green = new Color(100f / 255f, 200f / 255f, 100f / 255f), red = new Color(1, 0, 0), grey = new Color(200f / 255f, 200f / 255f, 200f / 255f);
		Assert.Equal(new[] { green, green, red, grey }, buttons.Select(b => b.ButtonSprite.color));
		Assert.Equal("111 100 000 000", string.Join(" ", buttons.Select(b => string.Concat(b.Stars.Select(s => Active(s) ? 1 : 0)))));
		Assert.Equal(new[] { true, true, false, false }, buttons.Select(b => b.StarsBackgroundSprites.All(Active)));
	}

	[Theory]
	[InlineData(nameof(Stats.HitedElements), 5000, Achievement.HitedElements)]
	[InlineData(nameof(Stats.SmashedCrystals), 499, Achievement.SmashedCrystals)]
	[InlineData(nameof(Stats.RecordBeated), 19, Achievement.RecordBeated)]
	public void EachCounterReportsItsAchievementOncePastItsThreshold(string counter, int below, int achievement)
	{
		string saves = Play.Start();
		// The private static list collects the reported ids; it is cleared first so earlier tests
		// leave nothing in it.
		List<string> unlocked = (List<string>)typeof(PlayGameServices).GetField("achievements", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		unlocked.Clear();
		Stats data = StatisticsController.Instance.StatisticsData;
		PropertyInfo value = typeof(Stats).GetProperty(counter);
		FieldInfo reported = typeof(Stats).GetField(counter + "AchievementReported");

		// Reaching the threshold reports nothing, and one past it reports once. Two past reports
		// nothing more, and the reported flag is saved.
		value.SetValue(data, below);
		Assert.Empty(unlocked);
		value.SetValue(data, below + 1);
		Assert.Equal(new[] { "YOUR_ACHIEVEMENT_ID_" + achievement }, unlocked);
		unlocked.Clear();
		value.SetValue(data, below + 2);
		Assert.Empty(unlocked);

		Play.Start(saves);
		Assert.True((bool)reported.GetValue(StatisticsController.Instance.StatisticsData));
	}

	[Fact]
	public void PlaySoundFollowsTheSwitchAndCheckIsPlaying()
	{
		Play.Start();
		SoundController sound = SoundController.Instance;
		// With sound off nothing plays; once sound is back on, the clip plays.
		sound.Switch();
		Assert.Equal("", Audio(() => sound.PlaySound("GUI_Win")));
		sound.Switch();
		Assert.Equal("GUI_Win", Audio(() => sound.PlaySound("GUI_Win")));
		// With the second argument true, the clip is skipped while it still plays. Thirty steps
		// later it plays again.
		Assert.Equal("", Audio(() => sound.PlaySound("GUI_Win", true)));
		Host.Step(30);
		Assert.Equal("GUI_Win", Audio(() => sound.PlaySound("GUI_Win", true)));
	}

	[Fact]
	public void InstantiateSoundMatchesTheNameAndDropsOnesWithinDelta()
	{
		Play.Start();
		SoundController sound = SoundController.Instance;
		Transform element = new GameObject("Crystal").transform;
		Host.Step(10);
		// Without a name, the crystal break sound is made.
		Assert.Equal("Crystal_Break(Clone)", Audio(() => sound.InstantiateSound(element)));
		// A second sound within the delta of the first is dropped, even with another name; ten
		// steps later it plays.
		Assert.Equal("", Audio(() => sound.InstantiateSound(element, "Box")));
		Host.Step(10);
		Assert.Equal("Box_Hit(Clone)", Audio(() => sound.InstantiateSound(element, "Box")));
		Host.Step(10);
		// Turning sound off silences these sounds too.
		sound.Switch();
		Assert.Equal("", Audio(() => sound.InstantiateSound(element)));
	}

	[Fact]
	public void MusicSwitchAndPlayMusicKeepOneTrackPlaying()
	{
		Play.Start();
		MusicController music = MusicController.Instance;
		AudioSource chapter0 = Play.Find<AudioSource>("Chapter0"), chapter1 = Play.Find<AudioSource>("Chapter1");
		Assert.Equal((true, false), (chapter0.isPlaying, chapter1.isPlaying));
		// Switching music off and on again with chapter 1 current starts chapter 1's track and
		// stops chapter 0's.
		music.Switch();
		GameController.Instance.CurrentChapterNumber = 1;
		music.Switch();
		Assert.Equal((false, true), (chapter0.isPlaying, chapter1.isPlaying));
		// Asking for the track that is already playing prints nothing.
		Assert.Equal("", Audio(() => music.PlayMusic("Chapter1")));
		music.PlayMusic("Chapter0");
		Assert.Equal((true, false), (chapter0.isPlaying, chapter1.isPlaying));
	}
}
