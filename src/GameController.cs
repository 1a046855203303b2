/*
 * Runs the menu flow and the stage being played. While the /Game window is active and a figure
 * exists, each frame fires at most one bullet, for a new mouse press or the first new touch, and
 * updates the stage's stars from its score. Once no body of the figure is moving, it shows /Win
 * when all crystals are damaged, or /Loose when the shots are used up and the last bullet has
 * slowed. The window methods switch windows. StartStage replaces the figure with a fresh copy of
 * the chosen prefab and resets shots, score and time scale, while EndStage clears the stage and
 * goes back to the menu music.
 */
using System.Collections.Generic;
using Common.Util;
using UnityEngine;

/// <summary>
/// Achievement numbers: the last part of the iOS achievement id.
/// </summary>
public static class Achievement
{
	public const int HitedElements = 1, SmashedCrystals = 2, RecordBeated = 4;
}

/// <summary>
/// Game flow: menus, chapter and stage selection, shooting and the end of a stage.
/// </summary>
public class GameController : MonoBehaviour
{
	public static GameController Instance;

	[System.Serializable]
	public class ChapterFigures
	{
		public List<GameObject> Stages;
	}

	#region Inspector variables
	public GameObject BulletPrefab;
	public float BulletSpeed = 2000f;
	public GameObject[] MovementRegionButtons;
	public List<ChapterFigures> Figures;
	#endregion

	public int CurrentChapterNumber = -1;
	public int CurrentSelectedChapterNumber;
	public int CurrentStageNumber;
	public int CurrentShots;
	public Figure CurrentFigure;

	private const string IdPrefix = "crystalhit.";
	private GameObject _lastBullet;

	public int BallsRemain
	{
		// Needs a current figure. For example, 5 shots with 2 fired leaves 3, and ScoresForBalls
		// then gives 3 times ScoresForBall.
		get { return CurrentFigure.ShotsCount - CurrentShots; }
	}

	public int ScoresForBalls
	{
		get { return BallsRemain * CurrentFigure.ScoresForBall; }
	}

	private void Awake()
	{
		Instance = this;
	}

	private void Update()
	{
		// Only while a stage is played; pause and the end windows stop it.
		if (WindowsController.Instance.ActivePath != "/Game" || CurrentFigure == null)
		{
			return;
		}

		if (Input.GetMouseButtonDown(0))
		{
			Shoot(Input.mousePosition);
		}
		else
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				if (Input.touches[i].phase == TouchPhase.Began)
				{
					Shoot(Input.touches[i].position);
					break;
				}
			}
		}

		ChapterController.Instance.CurrentStage.Stars = CheckStars(ChapterController.Instance.CurrentStage.Score);

		// No outcome is decided while any body of the figure is still moving.
		if (CurrentFigure.IsSomeRigidbodiesActive)
		{
			return;
		}

		if (CurrentFigure.IsAllCrystalsDamaged)
		{
			WindowsController.Instance.ShowWindow("/Win");
		}
		else if (CurrentShots >= CurrentFigure.ShotsCount && (_lastBullet == null || _lastBullet.rigidbody.velocity.magnitude <= CurrentFigure.MovementThreshold))
		{
			WindowsController.Instance.ShowWindow("/Loose");
		}
	}

	private void Shoot(Vector3 point)
	{
		if (CurrentShots >= CurrentFigure.ShotsCount)
		{
			return;
		}

		CurrentShots++;

		Ray ray = Camera.main.ScreenPointToRay(point);
		// The bullet starts 3 units along the ray through the pointer and is pushed along the line
		// from the camera to that point, scaled by BulletSpeed.
		Vector3 spawn = ray.GetPoint(3f);

		_lastBullet = Instantiate(BulletPrefab, spawn, Quaternion.identity) as GameObject;
		_lastBullet.rigidbody.AddForce((spawn - Camera.main.transform.position) * BulletSpeed);
	}

	/// <summary>
	/// With Star2Rim 1000 and Star3Rim 1200: a score of 1200 gives 3, 1000 gives 2, 1 to 999 give 1
	/// and 0 gives 0.
	/// </summary>
	public int CheckStars(int score)
	{
		if (score >= CurrentFigure.Star3Rim)
		{
			return 3;
		}

		if (score >= CurrentFigure.Star2Rim)
		{
			return 2;
		}

		return score > 0 ? 1 : 0;
	}

	#region Windows
	public void MainMenu()
	{
		EndStage();
		WindowsController.Instance.ShowWindow("/Main");
	}

	public void Chapters()
	{
		EndStage();
		WindowsController.Instance.ShowWindow("/Chapters");
	}

	/// <summary>
	/// The chapter after the last one is added once that one has 30 stages and 60 stars.
	/// </summary>
	public void SelectChapter(int number)
	{
		List<ChapterController.Chapter> chapters = ChapterController.Instance.Chapters;

		// For example, with 2 chapters, SelectChapter(2) adds a third only if chapter 1 has 30
		// stages and at least 60 stars; larger numbers change nothing.
		if (number > 0 && number == chapters.Count && chapters[number - 1].Stages.Count == 30 && chapters[number - 1].TotalStars >= 60)
		{
			chapters.Add(new ChapterController.Chapter());
		}

		if (number < chapters.Count)
		{
			CurrentSelectedChapterNumber = number;
			WindowsController.Instance.ShowWindow("/Stages");
		}
	}

	/// <summary>
	/// Stages up to the first one without progress can be played.
	/// </summary>
	public void StartStage(int stage)
	{
		// With 3 stages recorded, stages 0 to 3 can start and stage 4 is ignored.
		if (stage > ChapterController.Instance.Chapters[CurrentSelectedChapterNumber].Stages.Count)
		{
			return;
		}

		CurrentChapterNumber = CurrentSelectedChapterNumber;
		CurrentStageNumber = stage;
		ChapterController.Instance.CurrentStage = new ChapterController.Stage();
		CurrentShots = 0;
		// Clears any pause, since Pause sets the scale to 0.
		Time.timeScale = 1;

		if (CurrentFigure != null)
		{
			Destroy(CurrentFigure.gameObject);
		}

		// A fresh copy is made each time, so the prefab stays unchanged for restarts.
		GameObject figure = Instantiate(Figures[CurrentChapterNumber].Stages[stage]) as GameObject;
		CurrentFigure = figure.GetComponent<Figure>();

		MusicController.Instance.PlayMusic("Chapter" + CurrentChapterNumber);
		WindowsController.Instance.ShowWindow("/Game");
	}

	public void NextStage()
	{
		StartStage(CurrentStageNumber + 1);
	}

	public void Restart()
	{
		StartStage(CurrentStageNumber);
	}

	public void Pause()
	{
		Time.timeScale = 0;
		WindowsController.Instance.ShowWindow("/Pause");
	}

	public void Continue()
	{
		Time.timeScale = 1;
		WindowsController.Instance.ShowWindow("/Game");
	}

	/// <summary>
	/// Outside a stage the chapter number is -1 and the menu music plays.
	/// </summary>
	private void EndStage()
	{
		if (CurrentFigure != null)
		{
			Destroy(CurrentFigure.gameObject);
		}

		Time.timeScale = 1;
		CurrentChapterNumber = -1;
		MusicController.Instance.PlayMusic("Chapter0");
	}
	#endregion

	#region Game services
	public void ReportAchievement(int number)
	{
		// For example, number 2 reports crystalhit.achievement.2 as fully completed.
		GameCenterController.Adapter.ReportAchievement(IdPrefix + "achievement." + number, 100f);
	}

	public void ReportScore(int number, long score)
	{
		GameCenterController.Adapter.ReportScore(IdPrefix + "leaderboard." + number, score);
	}
	#endregion
}
