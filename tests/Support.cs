// Shared test support: one scene at a time (the engine stand-in is static), saves in a fresh folder.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	/// <summary>Starts the game as the example does, saving under a fresh folder unless one is given.</summary>
	public static string Start(string saves = null)
	{
		saves = saves ?? Directory.CreateTempSubdirectory("game-test").FullName;
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", saves);
		Host.Reset();
		Scene.Build();
		Host.Step();
		return saves;
	}

	public static void Click(string button)
	{
		EventDelegate.Execute(Host.AllObjects.Where(g => g.activeInHierarchy && g.name == button).Select(g => g.GetComponent<UIButton>()).First(b => b != null).onClick);
		Host.Step();
	}

	public static void Tap(Vector3 point)
	{
		Input.mousePosition = point;
		Input.SetMouseButton(0, true);
		Host.Step();
		Input.SetMouseButton(0, false);
	}

	/// <summary>What the calls print, such as the plug-in stand-ins' log lines.</summary>
	public static string Output(Action calls)
	{
		TextWriter old = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			calls();
		}
		finally
		{
			Console.SetOut(old);
		}
		return log.ToString();
	}

	public static T Find<T>(string name) where T : Component
	{
		return Host.AllObjects.First(g => g.name == name).GetComponent<T>();
	}
}
