// The engine host's part: builds the scene, then steps frames on commands typed one a line.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

Scene.Build();
Host.Step();
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
	string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (a.Length == 2 && a[0] == "click")
	{
		UIButton button = Active<UIButton>().FirstOrDefault(b => b.name == a[1]);
		if (button == null)
		{
			Console.WriteLine("no active button " + a[1]);
			continue;
		}
		EventDelegate.Execute(button.onClick);
		Step(1);
	}
	else if (a.Length == 3 && a[0] == "tap" && float.TryParse(a[1], out float x) && float.TryParse(a[2], out float y))
	{
		Input.mousePosition = new Vector3(x, y, 0);
		Input.SetMouseButton(0, true);
		Step(1);
		Input.SetMouseButton(0, false);
	}
	else if (a.Length == 2 && a[0] == "wait" && int.TryParse(a[1], out int frames))
		Step(frames);
	else if (a[0] == "dbg")
	{
		Console.WriteLine("timeScale " + Time.timeScale + " time " + Time.time);
		foreach (Rigidbody r in Active<Rigidbody>()) Console.WriteLine("  " + r.transform.parent?.name + "/" + r.name + " " + r.transform.position + " v" + r.velocity + " k" + r.isKinematic);
	}
	else if (a.Length == 1 && a[0] == "screen")
		Print();
	else if (a.Length > 0)
		Console.WriteLine("usage: click <ButtonName> | tap <x> <y> | wait <frames> | screen | quit");
}
Host.Broadcast("OnApplicationQuit");

static IEnumerable<T> Active<T>() where T : Component
{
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
	Console.WriteLine("labels: " + string.Join(" ", Active<UILabel>().Where(l => !string.IsNullOrEmpty(l.text)).Select(l => l.name + "=" + l.text)));
	Console.WriteLine("sprites: " + string.Join(" ", Active<UISprite>().GroupBy(s => s.spriteName).Select(g => g.Key + (g.Count() > 1 ? "(" + g.Count() + ")" : ""))));
	Console.WriteLine("buttons: " + string.Join(" ", Active<UIButton>().Select(b => b.name)));
	Figure figure = GameController.Instance.CurrentFigure;
	if (figure != null)
		Console.WriteLine("figure: " + string.Join(", ", figure.GetComponentsInChildren<Element>().Where(e => !e.IsReported).Select(e =>
		{
			Vector3 p = Camera.main.WorldToScreenPoint(e.transform.position);
			return e.name + " " + Math.Round(p.x) + " " + Math.Round(p.y);
		})));
	Console.WriteLine("playing: " + string.Join(" ", Active<AudioSource>().Where(s => s.isPlaying).Select(s => s.name)));
}
