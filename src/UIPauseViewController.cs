/*
 * Runs the pause screen, showing the current chapter and stage numbers and offering main menu,
 * continue and restart through GameController.
 */
using UnityEngine;

public class UIPauseViewController : ViewController
{
	#region Inspector variables
	public UIButton MainButton;
	public UIButton ContinueButton;
    public UIButton RestartButton;
    public UILabel CurrentChapterLabel;
    public UILabel CurrentLevelLabel;
	public Texture tex;
	#endregion

	#region Enums, Structs, Interfaces, Events and Classes
	#endregion

	#region Public properties
	#endregion

	#region Unity lifecycle
	#endregion

	#region Public methods
	public override void OnWindowInit()
	{
		// Each handler is bound by its method name, so these strings must match the public methods
		// below.
		MainButton.onClick.Add(new EventDelegate(this, "OnMainButtonClick"));
		ContinueButton.onClick.Add(new EventDelegate(this, "OnContinueButtonClick"));
		RestartButton.onClick.Add(new EventDelegate(this, "OnRestartButtonClick"));
		base.OnWindowInit();
	}

    public override void OnWindowShow()
    {
        // Numbers are stored from zero and shown from one. The int sum is computed before string
        // concatenation, so chapter 0 shows as 1, not 01.
        CurrentChapterLabel.text = GameController.Instance.CurrentChapterNumber + 1 + string.Empty;
        CurrentLevelLabel.text = GameController.Instance.CurrentStageNumber + 1 + string.Empty;
        base.OnWindowShow();
    }
	#endregion

	#region Private methods
	public void OnMainButtonClick()
	{
		GameController.Instance.MainMenu();
		SoundController.Instance.PlaySound("GUI_Back");
	}

	public void OnContinueButtonClick()
	{
		GameController.Instance.Continue();
		SoundController.Instance.PlaySound("GUI_Button");
	}

	public void OnRestartButtonClick()
	{
		GameController.Instance.Restart();
		SoundController.Instance.PlaySound("GUI_Button");
	}
	#endregion
}
