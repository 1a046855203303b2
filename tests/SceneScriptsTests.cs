// The small scene scripts, each in a stepped scene of its own.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SceneScriptsTests
{
	/// <summary>
	/// Creates the object with all given components already attached, then moves it to the given
	/// position; the other helpers build on it.
	/// </summary>
	static GameObject Obj(string name, Vector3 pos, params Type[] types)
	{
		GameObject go = new GameObject(name, types);
		go.transform.position = pos;
		return go;
	}

	/// <summary>
	/// A physics body with a box collider, already moving at the given velocity, so a test can fly
	/// it into another collider and watch what the contact does.
	/// </summary>
	static Rigidbody Body(string name, Vector3 pos, Vector3 velocity)
	{
		Rigidbody rb = Obj(name, pos, typeof(Rigidbody), typeof(BoxCollider)).rigidbody;
		rb.velocity = velocity;
		return rb;
	}

	/// <summary>
	/// Parents the object before adding components, so children of the inactive Prefabs holder get
	/// their components while already inactive in the hierarchy, and stay as templates.
	/// </summary>
	static GameObject Child(GameObject parent, string name, params Type[] types)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		foreach (Type t in types)
		{
			go.AddComponent(t);
		}
		return go;
	}

	/// <summary>
	/// Names of the Respawn object's children in order; a spawned figure appears as its template's
	/// name followed by (Clone).
	/// </summary>
	static string[] Figures(GameObject respawn)
	{
		return Enumerable.Range(0, respawn.transform.childCount).Select(i => respawn.transform.GetChild(i).name).ToArray();
	}

	/// <summary>
	/// Screen point with z of zero; Play.Tap keeps the left button down for exactly one step.
	/// </summary>
	static void Tap(float x, float y) { Play.Tap(new Vector3(x, y, 0)); }

	[Fact]
	public void TestShootShootsRestoresAndFreesBodies()
	{
		Host.Reset();
		GameObject cam = Obj("Cam", new Vector3(0, 1, -10), typeof(Camera));
		cam.tag = "MainCamera";
		GameObject respawn = Obj("Respawn", Vector3.zero);
		respawn.tag = "Respawn";
		GameObject prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		GameObject bullet = Child(prefabs, "Ball", typeof(Rigidbody));
		TestShoot shoot = Obj("Shooter", Vector3.zero).AddComponent<TestShoot>();
		shoot.Bullet = bullet;
		shoot.CenterAxis = shoot.transform;
		shoot.Figure = new[] { Child(prefabs, "FigA"), Child(prefabs, "FigB") }.ToList();
		// One step after setup, only the first figure in the list is expected under Respawn.
		Host.Step();
		Assert.Equal(new[] { "FigA(Clone)" }, Figures(respawn));

		// A tap at the right of the screen fires: the ball clone should sit 3 units along the
		// camera ray through the tap point and move in the direction from the camera to that
		// point.
		Tap(900, 500);
		Rigidbody ball = GameObject.Find("Ball(Clone)").rigidbody;
		Vector3 point = cam.camera.ScreenPointToRay(new Vector3(900, 500, 0)).GetPoint(3);
		Assert.True((ball.transform.position - point).magnitude < 0.01f);
		Assert.True((ball.velocity.normalized - (point - cam.transform.position).normalized).magnitude < 0.01f);

		// Time scale is lowered first so the assertion shows that the top-left tap puts it back to
		// 1; the same tap swaps the figure, and with two figures repeated taps go FigA, FigB,
		// FigA.
		Time.timeScale = 0.5f;
		Tap(100, Screen.height - 100);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(new[] { "FigB(Clone)" }, Figures(respawn));
		Tap(100, Screen.height - 100);
		Assert.Equal(new[] { "FigA(Clone)" }, Figures(respawn));

		// After ResetKinematic, bodies tagged GameController keep isKinematic while the untagged
		// one loses it.
		Rigidbody free = Obj("Box", Vector3.zero, typeof(Rigidbody)).rigidbody;
		Rigidbody held = Obj("Held", Vector3.zero, typeof(Rigidbody)).rigidbody;
		held.tag = "GameController";
		free.isKinematic = held.isKinematic = true;
		shoot.ResetKinematic();
		Assert.False(free.isKinematic);
		Assert.True(held.isKinematic);
	}

	[Fact]
	public void BoxTesterSpawnsPushesResetsAndDropsFallen()
	{
		Host.Reset();
		GameObject prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		BoxTester tester = Obj("Tester", Vector3.zero).AddComponent<BoxTester>();
		tester.ObjectToSpawn = Child(prefabs, "Box", typeof(Rigidbody));
		tester.Parent = Obj("Parent", Vector3.zero).transform;
		// The top-left tap spawns ten copies of the template under Parent.
		Tap(50, Screen.height - 30);
		Assert.Equal(10, tester.Parent.childCount);

		// Another tap pushes every child upward faster than 50 and the label reports the count of
		// 10.
		Tap(Screen.width - 250, Screen.height - 30);
		Assert.Contains(GUI.Controls, c => c.text == "You have 10 objects.");
		Assert.All(tester.Parent.GetComponentsInChildren<Rigidbody>(), rb => Assert.True(rb.velocity.y > 50));

		// A third tap removes all children and the label drops to 0.
		Tap(Screen.width / 2 + 50, 30);
		Assert.Equal(0, tester.Parent.childCount);
		Assert.Contains(GUI.Controls, c => c.text == "You have 0 objects.");

		// Ten fresh boxes are left for 200 steps; none remain afterwards, so boxes that fall away
		// are removed.
		Tap(50, Screen.height - 30);
		Host.Step(200);
		Assert.Equal(0, tester.Parent.childCount);
	}

	[Fact]
	public void MovementScriptAndAttachCameraFollow()
	{
		Host.Reset();
		GameObject walker = Obj("Walker", Vector3.zero, typeof(CharacterController), typeof(MovementScript));
		Input.SetAxis("Horizontal", 1);
		Input.SetAxis("Vertical", -0.5f);
		// With axes 1 and -0.5, ten steps end at (2, 0, -1): each step moves 0.2 times the axis
		// value, so 10 × 0.2 × 1 = 2 and 10 × 0.2 × -0.5 = -1, with y unchanged.
		Host.Step(10);
		Assert.Equal(new Vector3(2, 0, -1), walker.transform.position);

		GameObject target = Obj("Target", new Vector3(3, 0, 4));
		AttachCamera attach = Obj("Cam", Vector3.zero).AddComponent<AttachCamera>();
		attach.target = target.transform;
		Input.SetAxis("Horizontal", 0);
		Input.SetAxis("Vertical", 0);
		Host.Step();
		// After the target moves to (1, 0, 0), a single step puts the camera at the target plus
		// (0, 5, -5), with no lag behind the target.
		target.transform.position = new Vector3(1, 0, 0);
		Host.Step();
		Assert.Equal(new Vector3(1, 5, -5), attach.transform.position);
	}

	[Fact]
	public void FPSCounterShowsFramesPerInterval()
	{
		Host.Reset();
		FPSCounter fps = Obj("Fps", Vector3.zero).AddComponent<FPSCounter>();
		// With a 0.51 s interval, after 60 steps the expected text is FPS: 50, and it must be a
		// plain label rather than a button.
		fps.FpsCountInterval = 0.51f;
		Host.Step(60);
		Assert.Contains(GUI.Controls, c => c.text == "FPS: 50" && !c.isButton);
	}

	[Fact]
	public void ShaderTextureAndDepthEffects()
	{
		Host.Reset();
		Renderer shaded = Obj("Shaded", Vector3.zero, typeof(Renderer), typeof(TestShader)).renderer;
		Renderer line = Obj("Line", Vector3.zero, typeof(Renderer)).renderer;
		line.gameObject.AddComponent<LineAnimFXSimple>()._animationSpeed = 2;
		Renderer lineH = Obj("LineH", Vector3.zero, typeof(Renderer)).renderer;
		lineH.material.mainTextureOffset = new Vector2(0, 0.3f);
		lineH.gameObject.AddComponent<LineAnimFXSimpleH>();
		Camera plain = Obj("Plain", Vector3.zero, typeof(EnableCameraDepthInForward)).camera;
		Camera normals = Obj("Normals", Vector3.zero, typeof(Camera)).camera;
		normals.depthTextureMode = DepthTextureMode.DepthNormals;
		normals.gameObject.AddComponent<EnableCameraDepthInForward>();
		Host.Step(10);
		// After ten steps _Scale is expected to be sin(0.18 / 2) / 5, about 0.018.
		Assert.Equal(Mathf.Sin(0.18f / 2) / 5, shaded.material.GetFloat("_Scale"), 4);
		// Speed 2 moves the y offset to -0.2 in ten steps, while the horizontal script at its
		// default speed moves x to -0.1 and leaves the preset y of 0.3 as it is.
		Assert.Equal(-0.2f, line.material.mainTextureOffset.y, 4);
		Assert.Equal(-0.1f, lineH.material.mainTextureOffset.x, 4);
		Assert.Equal(0.3f, lineH.material.mainTextureOffset.y, 4);
		// The depth script should switch the plain camera to Depth but keep DepthNormals on a
		// camera that already has it.
		Assert.Equal(DepthTextureMode.Depth, plain.depthTextureMode);
		Assert.Equal(DepthTextureMode.DepthNormals, normals.depthTextureMode);
	}

	[Fact]
	public void ScreenshotTakesTheCameraPictureAndPreloaderSetsAlpha()
	{
		Host.Reset();
		GameObject shooter = Obj("Shot", Vector3.zero, typeof(Camera), typeof(ScreenshotMaster), typeof(RTMaker));
		Camera target = Obj("Main", new Vector3(1, 2, 3), typeof(Camera)).camera;
		// Take returns the render texture that RTMaker also holds; its private drawn flag is read
		// by reflection to show the camera rendered into it, and afterwards the shooter's own
		// camera has no target texture.
		RenderTexture rt = shooter.GetComponent<ScreenshotMaster>().Take(target);
		Assert.NotNull(rt);
		Assert.Same(rt, shooter.GetComponent<RTMaker>().rt);
		Assert.True((bool)typeof(RenderTexture).GetField("drawn", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(rt));
		Assert.Null(shooter.camera.targetTexture);
		// A null camera gives a null texture.
		Assert.Null(shooter.GetComponent<ScreenshotMaster>().Take(null));

		UIPreloaderViewController preloader = Obj("Preloader", Vector3.zero).AddComponent<UIPreloaderViewController>();
		preloader.Darkener = Obj("Darkener", Vector3.zero).AddComponent<UISprite>();
		// The darkener stays white and only its alpha takes the given value, so 0.3 becomes (1, 1,
		// 1, 0.3).
		preloader.ShowTexture(0.3f);
		Assert.Equal(new Color(1, 1, 1, 0.3f), preloader.Darkener.color);
	}

	[Theory]
	[InlineData("Bullet(Clone)", true)]
	[InlineData("Stone", false)]
	public void SlowMoSlowsTimeForBulletsOnly(string name, bool slows)
	{
		Host.Reset();
		Obj("Zone", Vector3.zero, typeof(BoxCollider), typeof(SlowMoController)).collider.isTrigger = true;
		Body(name, new Vector3(-3, 0, 0), new Vector3(10, 0, 0));
		// The body starts 3 units left of the trigger and moves at 10 per second; over 40 steps it
		// reaches the zone, and time should drop below 0.95 only for the name of a bullet clone.
		Host.Step(40);
		Assert.Equal(slows, Time.timeScale < 0.95f);
	}

	[Theory]
	[InlineData("BulletDestroyer", true)]
	[InlineData("Wall", false)]
	public void BulletRemovedOnlyByDestroyer(string name, bool removed)
	{
		Host.Reset();
		Obj(name, Vector3.zero, typeof(BoxCollider));
		Rigidbody ball = Body("Ball", new Vector3(-3, 0, 0), new Vector3(10, 0, 0));
		ball.gameObject.AddComponent<Bullet>();
		Host.Step(20);
		// Only a collider named BulletDestroyer removes the bullet; the null check relies on
		// Unity's equality, which treats a destroyed object as null.
		Assert.Equal(removed, ball == null);
	}
}
