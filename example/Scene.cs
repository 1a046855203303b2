// The game's scene, built in code as the engine would load it: objects inactive, Inspector fields filled, then activated.
using System;
using System.Collections.Generic;
using System.Reflection;
using Common.Util;
using UnityEngine;

public static class Scene
{
	/// <summary>
	/// Every top-level object that Root made, kept so that Build can activate them together at the
	/// end.
	/// </summary>
	static readonly List<GameObject> roots = new List<GameObject>();
	/// <summary>
	/// Holder for templates: sound effects, the bullet and every stage figure. It is the one root
	/// left inactive, so its children are never woken.
	/// </summary>
	static GameObject prefabs;

	/// <summary>Builds and activates the whole scene; the game's controllers are reached through their Instance statics.</summary>
	public static void Build()
	{
		// Only the roots made by this call are activated at the end.
		roots.Clear();
		prefabs = Root("Prefabs");

		ChapterController chapters = Add<ChapterController>("ChapterController");
		chapters.Chapters = new List<ChapterController.Chapter> { new ChapterController.Chapter() };
		chapters.CurrentStage = new ChapterController.Stage();
		Add<SettingsController>("SettingsController").SettingsData = new SettingsController.Settings();
		Add<StatisticsController>("StatisticsController").StatisticsData = new StatisticsController.Statistics();
		SoundController sound = Add<SoundController>("SoundController");
		sound.BoxSoundLimit = 1;
		// Interface sounds sit on the SoundController object itself; each is half a second long
		// and does not play on wake.
		foreach (string n in new[] { "GUI_Button", "GUI_Back", "GUI_Win", "GUI_Loose", "GUI_Star", "GUI_Countscores", "GUI_NewRecord" })
			Audio(sound.gameObject, n, 0.5f, false);
		sound.Sounds = new List<GameObject>();
		// Impact sounds are templates under prefabs. Each is one second long and set to play on
		// wake, so a copy sounds once it becomes active.
		foreach (string n in new[] { "Crystal_Break", "Tube_Break", "Box_Hit", "Panel_Stone" })
			sound.Sounds.Add(Audio(prefabs, n, 1f, true));
		MusicController music = Add<MusicController>("MusicController");
		// The music clips are 600 seconds long and named Chapter0 and Chapter1, the names
		// GameController passes to PlayMusic.
		Audio(music.gameObject, "Chapter0", 600, false);
		Audio(music.gameObject, "Chapter1", 600, false);
		Add<ChartboostController>("ChartboostController");
		Add<FlurryController>("FlurryController");
		Add<GameCenterController>("GameCenterController");

		GameController game = Add<GameController>("GameController");
		game.MovementRegionButtons = new GameObject[3];
		for (int i = 0; i < 3; i++)
			game.MovementRegionButtons[i] = Obj("MovementRegionButtons" + i, game.gameObject, Vector3.zero);
		// Bullet template: a rigid sphere of radius 0.25 under prefabs, which GameController
		// copies for each shot.
		GameObject bullet = Obj("Bullet", prefabs, Vector3.zero);
		bullet.AddComponent<Bullet>();
		bullet.AddComponent<Rigidbody>();
		bullet.AddComponent<SphereCollider>().radius = 0.25f;
		bullet.AddComponent<MeshRenderer>();
		game.BulletPrefab = bullet;
		game.Figures = new List<GameController.ChapterFigures>();
		// Two chapters of 30 figures each, read by GameController as
		// Figures[chapter].Stages[stage].
		for (int c = 0; c < 2; c++)
		{
			GameController.ChapterFigures figures = new GameController.ChapterFigures { Stages = new List<GameObject>() };
			for (int s = 0; s < 30; s++)
				figures.Stages.Add(Figure(c, s));
			game.Figures.Add(figures);
		}

		GameObject camera = Root("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 4, -20);
		camera.transform.LookAt(new Vector3(0, 2, 0));
		// A box 1 thick centred at y -0.5, so its top face lies at y 0, where the figures stand.
		Wall("GroundPlane", new Vector3(0, -0.5f, 0), new Vector3(400, 1, 400));
		// A wall across the field at z 30, beyond the figures as seen from the camera at z -20.
		Wall("BulletDestroyer", new Vector3(0, 0, 30), new Vector3(400, 400, 1));
		// A trigger plane at z -8, between the camera and the figures; as a trigger it lets bodies
		// pass through.
		BoxCollider slowMo = Wall("SlowMoController", new Vector3(0, 0, -8), new Vector3(400, 400, 1));
		slowMo.isTrigger = true;
		slowMo.gameObject.AddComponent<SlowMoController>();

		Dialogs<DialogWindowController>("DialogWindowController");
		Dialogs<DialogsQueueWindowController>("DialogsQueueWindowController");
		GameObject ui = Root("UI Root");
		ui.AddComponent<WindowsController>();
		foreach (string n in new[] { "Main", "Chapters", "Stages", "Game", "Pause", "Win", "Loose", "Preloader" })
		{
			// Each window's script is found by name in the Game assembly; for example, Main gives
			// UIMainViewController.
			ViewController view = Window(ui, n, Type.GetType("UI" + n + "ViewController, Game"));
			if (view is UIWinViewController win)
				win.ScoresLabel.gameObject.AddComponent<UITweener>();
			if (view is UIGameViewController hud)
				hud.TutorialButton.transform.parent = hud.TutorialWidget.transform;
		}

		foreach (GameObject root in roots)
			root.SetActive(root != prefabs);
	}

	static GameObject Root(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		roots.Add(go);
		return go;
	}

	static T Add<T>(string name) where T : Component
	{
		return Root(name).AddComponent<T>();
	}

	static GameObject Obj(string name, GameObject parent, Vector3 position)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.position = position;
		return go;
	}

	static GameObject Audio(GameObject parent, string name, float seconds, bool playOnAwake)
	{
		AudioSource source = Obj(name, parent, Vector3.zero).AddComponent<AudioSource>();
		source.clip = new AudioClip(name, seconds);
		source.playOnAwake = playOnAwake;
		return source.gameObject;
	}

	static BoxCollider Wall(string name, Vector3 position, Vector3 size)
	{
		BoxCollider box = Root(name).AddComponent<BoxCollider>();
		box.transform.position = position;
		box.size = size;
		return box;
	}

	static GameObject Body(string name, GameObject parent, Vector3 position, Vector3 size)
	{
		GameObject go = Obj(name, parent, position);
		go.AddComponent<Rigidbody>();
		go.AddComponent<BoxCollider>().size = size;
		go.AddComponent<MeshRenderer>();
		return go;
	}

	static Element Piece(GameObject figure, Element.ElementType type, Vector3 position, Vector3 size)
	{
		// The object is named after its type, for example Crystal. Crystals score 500, tubes and
		// boxes 100, and all get BreakVelocityMagnitude 5.
		Element element = Body(type.ToString(), figure, position, size).AddComponent<Element>();
		element.EType = type;
		element.Scores = type == Element.ElementType.Crystal ? 500 : 100;
		element.BreakVelocityMagnitude = 5;
		return element;
	}

	/// <summary>A row of crystals between one or two tubes, each 3 high with 3 fragments, some carrying a box; count and spacing vary by stage.</summary>
	static GameObject Figure(int chapter, int stage)
	{
		GameObject go = Obj("Figure" + chapter + "_" + stage, prefabs, Vector3.zero);
		// Example for chapter 0, stage 4: crystals 2+1=3, tubes 1+0=1, count 4, gap 3. The pieces
		// lie at x -4.5, -1.5, 1.5 and 4.5, and boxes go on i=0 and i=2.
		int crystals = 2 + stage % 3, tubes = 1 + (stage + chapter) % 2, count = crystals + tubes;
		float gap = 3 + stage % 2;
		for (int i = 0; i < count; i++)
		{
			// The first piece is always a tube, and the last one is a tube too when there are two.
			bool tube = i == 0 || (tubes == 2 && i == count - 1);
			// Pieces are centred on x 0. In chapter 1, each odd-numbered piece is set 2 units
			// further along z.
			float x = (i - (count - 1) / 2f) * gap, z = chapter * (i % 2) * 2;
			Element element = Piece(go, tube ? Element.ElementType.Tube : Element.ElementType.Crystal, new Vector3(x, 1.5f, z), new Vector3(1, 3, 1));
			for (int k = 0; k < 3; k++)
				Body("Fragment" + k, element.gameObject, new Vector3(x, 0.5f + k, z), Vector3.one);
			if ((i + stage) % 2 == 0)
				Piece(go, Element.ElementType.Box, new Vector3(x, 3.5f, z), Vector3.one);
		}
		Figure figure = go.AddComponent<Figure>();
		// For stage 4 above: shots are min(5, 5)=5, two stars need 1500 and three stars need 1700.
		figure.ShotsCount = Math.Min(5, crystals + 2);
		figure.ScoresForBall = 200;
		figure.Star2Rim = crystals * 500;
		figure.Star3Rim = crystals * 500 + 200;
		return go;
	}

	static void Dialogs<T>(string name) where T : WindowsController
	{
		GameObject root = Root(name);
		root.AddComponent<T>();
		// Each dialog controller root gets one Dialog window with a tweener on it.
		Window(root, "Dialog", typeof(UIDialogViewController)).gameObject.AddComponent<UITweener>();
	}

	static ViewController Window(GameObject parent, string name, Type type)
	{
		GameObject go = Obj(name, parent, Vector3.zero);
		ViewController view = (ViewController)go.AddComponent(type);
		view.WindowGameObject = go;
		Fill(view);
		return view;
	}

	/// <summary>Gives each public widget field (or array/list of them) its own child object, named after the field ("Field" or "Field0".."FieldN").</summary>
	static void Fill(MonoBehaviour owner)
	{
		foreach (FieldInfo field in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
		{
			// item is the element type of an array, the first type argument of a generic type such
			// as a List, and otherwise the field type itself.
			Type type = field.FieldType, item = type.IsArray ? type.GetElementType() : type.IsGenericType ? type.GetGenericArguments()[0] : type;
			if (!typeof(Component).IsAssignableFrom(item))
				continue;
			// The field holds a single component, so it gets one child named exactly like the
			// field.
			if (item == type)
			{
				field.SetValue(owner, Widget(owner.gameObject, field.Name, item, 0));
				continue;
			}
			// Collection sizes: every collection on the chapters view has 2, StagesButtons has 30,
			// fields starting with Balls have 5 and all others have 3. These match the 2 chapters,
			// the 30 stages and the shot count of at most 5 built above.
			int count = owner is UIChaptersViewController ? 2 : field.Name == "StagesButtons" ? 30 : field.Name.StartsWith("Balls") ? 5 : 3;
			Array items = Array.CreateInstance(item, count);
			for (int i = 0; i < count; i++)
				items.SetValue(Widget(owner.gameObject, field.Name + i, item, i), i);
			// A list field is built from the filled array through the list's collection
			// constructor.
			field.SetValue(owner, type.IsArray ? items : Activator.CreateInstance(type, items));
		}
	}

	static Component Widget(GameObject parent, string name, Type type, int index)
	{
		GameObject go = Obj(name, parent, Vector3.zero);
		Component widget = go.AddComponent(type);
		if (widget is UISprite sprite)
			sprite.spriteName = name;
		if (name.StartsWith("ChaptersButtons"))
		{
			// Chapter buttons get their index as ChapterNumber and have their own widget fields
			// filled recursively; stage buttons only have their fields filled.
			UIChapterButton button = go.AddComponent<UIChapterButton>();
			button.ChapterNumber = index;
			Fill(button);
		}
		else if (name.StartsWith("StagesButtons"))
			Fill(go.AddComponent<UIStageButton>());
		return widget;
	}
}
