// The engine host's part: builds the scene, then steps frames on commands typed one a line.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

Scene.Build();
// Runs one frame before any command is read, so every script's Start has already run.
Host.Step();
string line;
// Stops at the end of input or at a line that reads quit, with spaces around it allowed.
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
	string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (a.Length == 2 && a[0] == "click")
	{
		// Only buttons on objects active in the hierarchy count; where names repeat, the first one
		// found wins.
		UIButton button = Active<UIButton>().FirstOrDefault(b => b.name == a[1]);
		if (button == null)
		{
			Console.WriteLine("no active button " + a[1]);
			continue;
		}
		// Runs the button's click delegates directly, with no pointer input involved.
		EventDelegate.Execute(button.onClick);
		Step(1);
	}
	else if (a.Length == 3 && a[0] == "tap" && float.TryParse(a[1], out float x) && float.TryParse(a[2], out float y))
	{
		Input.mousePosition = new Vector3(x, y, 0);
		// The press counts as new for one stepped frame only: the frame's end clears it, and the
		// release afterwards lets the next tap count as a new press.
		Input.SetMouseButton(0, true);
		Step(1);
		Input.SetMouseButton(0, false);
	}
	else if (a.Length == 2 && a[0] == "wait" && int.TryParse(a[1], out int frames))
		Step(frames);
	else if (a.Length == 1 && a[0] == "screen")
		Print();
	else if (a.Length > 0)
		Console.WriteLine("usage: click <ButtonName> | tap <x> <y> | wait <frames> | screen | quit");
}
Host.Broadcast("OnApplicationQuit");

static IEnumerable<T> Active<T>() where T : Component
{
	// Walks every object, active or not, keeps those active in the hierarchy and takes the first T
	// on each.
	return Host.AllObjects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).Where(c => c != null);
}

static void Step(int frames)
{
	Host.Step(frames);
	Console.WriteLine("-> " + WindowsController.Instance.ActivePath);
}

static void Print()
{
	Console.WriteLine("window " + WindowsController.Instance.ActivePath);
	// Widgets whose direct parent is a button are left out here and printed with that button
	// instead.
	List<UIWidget> widgets = Active<UIWidget>().Where(w => w.transform.parent.GetComponent<UIButton>() == null).ToList();
	Console.WriteLine("labels: " + string.Join(" ", widgets.OfType<UILabel>().Where(l => !string.IsNullOrEmpty(l.text)).Select(Show)));
	Console.WriteLine("sprites: " + string.Join(" ", widgets.OfType<UISprite>().Select(Show)));
	Console.WriteLine("buttons: " + string.Join(" ", Active<UIButton>().Select(b =>
	{
		// Widgets anywhere below the button but not on its own object, printed as Name(part part).
		List<string> parts = b.GetComponentsInChildren<UIWidget>().Where(w => w.gameObject != b.gameObject).Select(Show).ToList();
		return b.name + (parts.Count > 0 ? "(" + string.Join(" ", parts) + ")" : "");
	})));
	Figure figure = GameController.Instance.CurrentFigure;
	if (figure != null)
		Console.WriteLine("figure: " + string.Join(", ", figure.GetComponentsInChildren<Element>().Where(e => !e.IsReported).Select(e =>
		{
			Vector3 p = Camera.main.WorldToScreenPoint(e.transform.position);
			return e.name + " " + Math.Round(p.x) + " " + Math.Round(p.y);
		})));
	Console.WriteLine("playing: " + string.Join(" ", Active<AudioSource>().Where(s => s.isPlaying).Select(s => s.name)));
}

/// <summary>A widget's name, its text or a sprite name other than the placeholder, and a tint other than white.</summary>
static string Show(UIWidget w)
{
	// A sprite whose sprite name equals its object name shows no sprite name; Scene gives every
	// sprite its object's name.
	string text = w is UILabel l ? "=" + l.text : w is UISprite s && s.spriteName != w.name ? "=" + s.spriteName : "";
	return w.name + text + (w.color == Color.white ? "" : "[" + Math.Round(w.color.r * 255) + "," + Math.Round(w.color.g * 255) + "," + Math.Round(w.color.b * 255) + "]");
}
