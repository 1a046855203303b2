// Library code: Tween, Singleton, ExtensionMethods and the Flurry adapters.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class LibraryTests : TempFolders
{
	/// <summary>
	/// One member carries a Description and the other has none, for ToDescription.
	/// </summary>
	enum Labelled { [Description("Shown")] With, Without }

	[Fact]
	public void TweenApplyClampsAndScalesTheEasing()
	{
		// Read as time, start 2, change 4, duration 10. Time -5 clamps to 0 and gives 2. Quad
		// ease-in at half time gives 2 + 4 × 0.25 = 3. Time 20 clamps to the end and gives 6.
		Assert.Equal(2, Tween.Apply(Tween.Linear, -5, 2, 4, 10));
		Assert.Equal(3, Tween.Apply(Tween.QuadEaseIn, 5, 2, 4, 10));
		Assert.Equal(6, Tween.Apply(Tween.QuadEaseIn, 20, 2, 4, 10));
		// Every public static float-to-float method counts as an easing and must map 0 to 0 and 1
		// to 1. The name rides in the tuple, so a failure names the easing.
		MethodInfo[] easings = typeof(Tween).GetMethods(BindingFlags.Public | BindingFlags.Static).Where(m => m.ReturnType == typeof(float) && m.GetParameters().Select(p => p.ParameterType).SequenceEqual(new[] { typeof(float) })).ToArray();
		Assert.All(easings, m =>
		{
			Tween.Function f = m.CreateDelegate<Tween.Function>();
			Assert.Equal((m.Name, 0f, 1f), (m.Name, MathF.Round(f(0), 3), MathF.Round(f(1), 3)));
			// In-out easings must reach 0.5 at the midpoint from both sides.
			if (m.Name.EndsWith("InOut"))
				Assert.Equal((m.Name, 0.5f, 0.5f), (m.Name, MathF.Round(f(0.49999f), 2), MathF.Round(f(0.5f), 2)));
		});
	}

	[Fact]
	public void SingletonCreatesOneInstanceAndDropsCopies()
	{
		Host.Reset();
		FlurryStubAdapter first = FlurryStubAdapter.Instance;
		Assert.Same(first, FlurryStubAdapter.Instance);
		// The first access creates the instance under an object named Singletons.
		Assert.Equal("Singletons", first.transform.parent.name);
		Assert.Single(Host.AllObjects, g => g.name == "FlurryStubAdapter");
		// A second component on a new object is removed after a step, and the first instance stays
		// in place.
		GameObject copy = new GameObject("Copy", typeof(FlurryStubAdapter));
		Host.Step();
		Assert.True(copy == null);
		Assert.Same(first, FlurryStubAdapter.Instance);
	}

	[Fact]
	public void ExtensionMethodsCloneAndRoundTrip()
	{
		List<string> list = new List<string> { "a", "b" };
		List<string> clone = list.DeepClone();
		Assert.NotSame(list, clone);
		Assert.Equal(list, clone);
		Assert.Equal(list, ExtensionMethods.DeserializeFromBytes<List<string>>(list.SerializeToBytes()));
		// A non-ASCII string survives the byte round trip.
		Assert.Equal("héllo", ExtensionMethods.GetString(ExtensionMethods.GetBytes("héllo")));

		string path = Path.Combine(Play.Folder(), "list");
		list.SerializeToFile(path);
		Assert.Equal(list, ExtensionMethods.DeserializeFromFile<List<string>>(path));
		Assert.Equal("Shown", Labelled.With.ToDescription());
		Assert.Null(Labelled.Without.ToDescription());
	}

	[Fact]
	public void FlurryStubDoesNothingAndUnoverriddenCallsThrow()
	{
		Host.Reset();
		FlurryStubAdapter s = FlurryStubAdapter.Instance;
		Assert.Equal("", Play.Output(() =>
		{
			s.StartSession();
			s.LogEvent("Won");
			s.EnableAds();
			s.FetchAndDisplayAdForSpace("S", FlurryAdPlace.Top);
			s.DisplayAdForSpace("S", FlurryAdPlace.Top);
			s.RemoveAd("S");
		}));
		// Calls the stub does not override throw, and so does StartSession on the iOS adapter.
		Assert.Throws<MissingMemberException>(() => s.FetchAdForSpace("S", FlurryAdPlace.Top));
		Assert.Throws<MissingMemberException>(() => FlurryiOSAdapter.Instance.StartSession());
	}
}
