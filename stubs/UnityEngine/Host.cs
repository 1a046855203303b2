// Stand-in for the Unity engine: the player loop that a host steps one fixed frame at a time, the
// message dispatch to scripts, and Time, Input, Screen, GUI, Debug and Application. No Unity source
// copied.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal class Routine
	{
		public IEnumerator Enumerator;
		public int Frame;
	}

	/// <summary>The host's side of the engine: stepping frames and sending application messages.</summary>
	public static class Host
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		private static readonly List<KeyValuePair<Object, float>> _destroys = new List<KeyValuePair<Object, float>>();
		private static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();

		public static IEnumerable<GameObject> AllObjects
		{
			get { return roots.ToList().SelectMany(go => Tree(go, false)); }
		}

		internal static IEnumerable<GameObject> ActiveObjects()
		{
			return roots.ToList().Where(go => go.activeSelf).SelectMany(go => Tree(go, true));
		}

		/// <summary>The object and its descendants, pre-order; activeOnly skips inactive subtrees.</summary>
		internal static IEnumerable<GameObject> Tree(GameObject go, bool activeOnly)
		{
			return new[] { go }.Concat(go.transform.children.ToList().Where(c => !activeOnly || c.gameObject.activeSelf).SelectMany(c => Tree(c.gameObject, activeOnly)));
		}

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++)
			{
				RunStarts();
				// FixedUpdate and physics run exactly once per stepped frame. Unity runs them as
				// often as the elapsed time needs, which can be zero or several times per frame.
				SendToAll("FixedUpdate");
				if (Time.timeScale > 0)
				{
					Physics.Step(Time.fixedDeltaTime * Time.timeScale);
				}
				RunStarts();
				SendToAll("Update");
				foreach (MonoBehaviour b in Behaviours().Where(b => b.routines.Count > 0))
				{
					foreach (Routine r in b.routines.ToList())
					{
						if (r.Frame < Time.frameCount && b.routines.Contains(r) && !r.Enumerator.MoveNext())
						{
							b.routines.Remove(r);
						}
					}
				}
				GUI.Controls.Clear();
				SendToAll("OnGUI");
				foreach (KeyValuePair<Object, float> d in _destroys.Where(d => d.Value <= Time.time).ToList())
				{
					_destroys.Remove(d);
					Object.DestroyImmediate(d.Key);
				}
				Time.Advance();
				Input.EndFrame();
			}
		}

		/// <summary>Sends a message, such as OnApplicationQuit, to every script of every active object.</summary>
		public static void Broadcast(string message, params object[] args)
		{
			foreach (MonoBehaviour b in Behaviours())
			{
				Send(b, message, args);
			}
		}

		/// <summary>Destroys every object at once and resets time, input, screen and GUI; for tests.</summary>
		public static void Reset()
		{
			foreach (GameObject go in roots.ToList())
			{
				Object.DestroyImmediate(go);
			}
			_destroys.Clear();
			Physics.Reset();
			Time.Reset();
			Input.Reset();
			Screen.width = 1280;
			Screen.height = 720;
			GUI.Controls.Clear();
		}

		internal static void ScheduleDestroy(Object obj, float t)
		{
			_destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		private static List<MonoBehaviour> Behaviours()
		{
			return ActiveObjects().SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();
		}

		private static void RunStarts()
		{
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
			{
				if (!b.destroyed && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					Send(b, "Start");
				}
			}
		}

		private static void SendToAll(string message)
		{
			foreach (MonoBehaviour b in Behaviours())
			{
				if (b.started && !b.destroyed && b.gameObject.activeInHierarchy)
				{
					Send(b, message);
				}
			}
		}

		internal static void SendToObject(GameObject go, string message, params object[] args)
		{
			foreach (Component c in go.components.ToList())
			{
				Send(c, message, args);
			}
		}

		/// <summary>
		/// Finds the method by name through the class hierarchy, the most derived first, private
		/// ones included; a message method may also leave its parameter out.
		/// </summary>
		internal static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			string key = type.FullName + ":" + name + ":" + argCount;
			MethodInfo found;
			if (!_methods.TryGetValue(key, out found))
			{
				for (Type t = type; t != null && found == null; t = t.BaseType)
				{
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && (m.GetParameters().Length == argCount || m.GetParameters().Length == 0))
						.OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
				}
				_methods[key] = found;
			}
			return found;
		}

		internal static void Send(Component c, string message, params object[] args)
		{
			if (!(c is MonoBehaviour) || c.destroyed)
			{
				return;
			}
			MethodInfo method = FindMethod(c.GetType(), message, args.Length);
			if (method == null)
			{
				return;
			}
			try
			{
				method.Invoke(c, method.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine("Exception in " + c.GetType().Name + "." + message + ": " + e.InnerException);
			}
		}

		internal static void Wake(Component c)
		{
			if (!c.awoken)
			{
				c.awoken = true;
				Send(c, "Awake");
			}
			if (!c.destroyed && c.gameObject.activeInHierarchy)
			{
				Enable(c);
			}
		}

		internal static void Enable(Component c)
		{
			if (c.enableSent)
			{
				return;
			}
			c.enableSent = true;
			Send(c, "OnEnable");
			AudioSource audio = c as AudioSource;
			if (audio != null && audio.playOnAwake)
			{
				audio.Play();
			}
		}

		internal static void Disable(Component c)
		{
			if (c.enableSent)
			{
				c.enableSent = false;
				Send(c, "OnDisable");
			}
		}

		internal static void ActivityChanged(GameObject go, bool wasActive)
		{
			bool now = go.activeInHierarchy;
			if (now && !wasActive)
			{
				Activate(go);
			}
			else if (wasActive && !now)
			{
				Deactivate(go);
			}
		}

		private static void Activate(GameObject go)
		{
			foreach (Component c in go.components.ToList())
			{
				if (go.activeInHierarchy && !c.destroyed)
				{
					Wake(c);
				}
			}
			foreach (Transform child in go.transform.children.ToList())
			{
				if (child.gameObject.activeInHierarchy)
				{
					Activate(child.gameObject);
				}
			}
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToList())
			{
				Disable(c);
				c.routines.Clear();
			}
			foreach (Transform child in go.transform.children.ToList())
			{
				if (child.gameObject.activeSelf)
				{
					Deactivate(child.gameObject);
				}
			}
		}
	}

	public static class Time
	{
		/// <summary>
		/// A fixed internal constant here; in Unity, fixedDeltaTime is a public property that can
		/// be set.
		/// </summary>
		internal const float fixedDeltaTime = 0.02f;

		public static float time { get; private set; }
		public static float timeScale = 1;
		/// <summary>
		/// Always the fixed step times timeScale, not the measured frame time that Unity reports.
		/// </summary>
		public static float deltaTime { get { return fixedDeltaTime * timeScale; } }
		public static float realtimeSinceStartup { get; private set; }
		internal static int frameCount { get; private set; }

		internal static void Advance()
		{
			time += deltaTime;
			realtimeSinceStartup += fixedDeltaTime;
			frameCount++;
		}

		internal static void Reset()
		{
			time = 0;
			timeScale = 1;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	/// <summary>Input as the host sets it: mouse, touches and axes.</summary>
	public static class Input
	{
		private static bool[] _held = new bool[3];
		private static bool[] _down = new bool[3];
		private static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();

		/// <summary>
		/// Settable here so the host can place the pointer; in Unity, mousePosition and touches can
		/// only be read.
		/// </summary>
		public static Vector3 mousePosition { get; set; }
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }

		public static void SetMouseButton(int button, bool pressed)
		{
			_down[button] = pressed && !_held[button];
			_held[button] = pressed;
		}

		public static bool GetMouseButtonDown(int button) { return _down[button]; }
		public static bool GetMouseButton(int button) { return _held[button]; }

		public static void SetAxis(string axisName, float value) { _axes[axisName] = value; }

		public static float GetAxis(string axisName)
		{
			float value;
			return _axes.TryGetValue(axisName, out value) ? value : 0;
		}

		internal static void EndFrame()
		{
			_down = new bool[3];
		}

		internal static void Reset()
		{
			_held = new bool[3];
			_down = new bool[3];
			_axes.Clear();
			touches = new Touch[0];
			mousePosition = Vector3.zero;
		}
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public class GUIStyle
	{
	}

	/// <summary>Immediate-mode GUI: keeps what OnGUI drew this frame; a button takes the frame's click.</summary>
	public static class GUI
	{
		public class Control
		{
			public string text;
			public bool isButton;
		}

		public static readonly List<Control> Controls = new List<Control>();

		public static bool Button(Rect position, string text)
		{
			Controls.Add(new Control { text = text, isButton = true });
			return Input.GetMouseButtonDown(0) && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}

		/// <summary>
		/// Position and style are ignored; only the text is recorded and nothing is drawn.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style)
		{
			Controls.Add(new Control { text = text });
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
	}

	public static class Application
	{
		/// <summary>
		/// Always false here, even on a device where Unity would report a mobile platform.
		/// </summary>
		public static bool isMobilePlatform { get { return false; } }

		/// <summary>A per-user folder; the environment variable GAME_DATA_PATH points it elsewhere.</summary>
		public static string persistentDataPath
		{
			get
			{
				// Unity picks this folder from the platform and the project's company and product
				// names. Here it is a fixed folder under local application data unless the
				// variable is set, and the directory is created on every read.
				string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (string.IsNullOrEmpty(path))
				{
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "game-saves");
				}
				Directory.CreateDirectory(path);
				return path;
			}
		}
	}
}
