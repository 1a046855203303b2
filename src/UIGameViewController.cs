/*
 * Shows the in-game HUD. OnWindowShow sets up the tutorial hint, ball slots and movement buttons
 * for the current stage. Update refreshes score, stars, remaining balls and the score bar every
 * frame from GameController and ChapterController.
 */
using UnityEngine;

public class UIGameViewController : ViewController
{
	#region Inspector variables
	public UIButton PauseButton;
	public UILabel ScoresLabel;
	public UISprite[] StarsSprites;
	public UISprite[] BallsSprites;
	public UISprite[] BallsBackgroundSprites;
	public UIGrid BallsGrid;
	public UISlider ScoreCounterSlider;
	public UIWidget TutorialWidget;
	public UIButton TutorialButton;

	#endregion

	#region Public properties
	#endregion

	#region Unity lifecycle
	#endregion

	#region Public methods
	public override void OnWindowInit()
	{
		PauseButton.onClick.Add(new EventDelegate(this, "OnPauseButtonClick"));
		TutorialButton.onClick.Add(new EventDelegate(this, "OnTutorialButtonClick"));
		
		base.OnWindowInit();
	}

	public override void OnWindowShow()
	{
		// The tutorial appears only on the first stage of the first chapter.
		TutorialWidget.gameObject.SetActive(GameController.Instance.CurrentStageNumber == 0 && GameController.Instance.CurrentChapterNumber == 0);
		// Loops over BallsSprites but indexes BallsBackgroundSprites, so both arrays need the same
		// length; one background shows per shot the figure allows.
		for (int i = 0; i < BallsSprites.Length; i++)
		{
			BallsBackgroundSprites[i].gameObject.SetActive(i < GameController.Instance.CurrentFigure.ShotsCount);
		}

		for (int i = 0; i < StarsSprites.Length; i++)
		{
			StarsSprites[i].gameObject.SetActive(false);
		}

		// Movement buttons appear only off mobile: button 0 for down control, buttons 1 and 2 for
		// side control.
		GameController.Instance.MovementRegionButtons[0].SetActive(!Application.isMobilePlatform && !SettingsController.Instance.SettingsData.IsSideControlEnabled);
		GameController.Instance.MovementRegionButtons[1].SetActive(!Application.isMobilePlatform && SettingsController.Instance.SettingsData.IsSideControlEnabled);
		GameController.Instance.MovementRegionButtons[2].SetActive(!Application.isMobilePlatform && SettingsController.Instance.SettingsData.IsSideControlEnabled);
		BallsGrid.repositionNow = true;
		base.OnWindowShow();
	}

	private void Update()
	{
		ScoresLabel.text = ChapterController.Instance.CurrentStage.Score + string.Empty;
		
		for (int i = 0; i < StarsSprites.Length; i++)
		{
			StarsSprites[i].gameObject.SetActive(i < ChapterController.Instance.CurrentStage.Stars);
		}

		for (int i = 0; i < BallsSprites.Length; i++)
		{
			// Shows the remaining shots: with ShotsCount 5 and CurrentShots 2, the first 3 ball
			// sprites are active.
			BallsSprites[i].gameObject.SetActive(i < GameController.Instance.CurrentFigure.ShotsCount - GameController.Instance.CurrentShots);
		}

		// Fills the bar as score over Star3Rim: 1500 over 3000 gives 0.5. The float casts keep the
		// fraction, where integer division would give 0.
		ScoreCounterSlider.value = (float)ChapterController.Instance.CurrentStage.Score / (float)GameController.Instance.CurrentFigure.Star3Rim;
	}
	#endregion

	#region Private methods
	public void OnPauseButtonClick()
	{
		GameController.Instance.Pause();
		SoundController.Instance.PlaySound("GUI_Button");
	}

	public void OnTutorialButtonClick()
	{
		TutorialWidget.gameObject.SetActive(false);
		SoundController.Instance.PlaySound("GUI_Button");
	}
	#endregion
}
