// Shared test support: one scene at a time (the engine stand-in is static), saves in a fresh folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A test class whose tests make temp folders: each is removed when its test ends.</summary>
public abstract class TempFolders : IDisposable
{
	public void Dispose()
	{
		foreach (string folder in Play.Folders)
			Directory.Delete(folder, true);
		Play.Folders.Clear();
	}
}

static class Play
{
	public static readonly List<string> Folders = new List<string>();

	public static string Folder()
	{
		Folders.Add(Directory.CreateTempSubdirectory("game-test").FullName);
		return Folders[Folders.Count - 1];
	}

	/// <summary>Starts the game as the example does, saving under a fresh folder unless one is given.</summary>
	public static string Start(string saves = null)
	{
		saves = saves ?? Folder();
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
