/*
 * Runs the lose screen: it plays the lose sound each time it is shown, and its buttons call
 * GameController's MainMenu or Restart.
 */
using UnityEngine;

public class UILooseViewController : ViewController
{
	public UIButton MainButton;
	public UIButton RestartButton;

	#region Inspector variables
	#endregion

	#region Enums, Structs, Interfaces, Events and Classes
	#endregion

	#region Public properties
	#endregion

	#region Unity lifecycle
	#endregion

	#region Public methods
	/// <summary>
	/// Handlers are bound by method name, so these strings must match the methods below.
	/// </summary>
	public override void OnWindowInit()
	{
		MainButton.onClick.Add(new EventDelegate(this, "OnMainButtonClick"));
		RestartButton.onClick.Add(new EventDelegate(this, "OnRestartButtonClick"));
		base.OnWindowInit();
	}

	public override void OnWindowShow()
	{
		SoundController.Instance.PlaySound("GUI_Loose");
		base.OnWindowShow();
	}
	#endregion

	#region Private methods
	public void OnMainButtonClick()
	{
		GameController.Instance.MainMenu();
		SoundController.Instance.PlaySound("GUI_Back");
	}

	public void OnRestartButtonClick()
	{
		GameController.Instance.Restart();
		SoundController.Instance.PlaySound("GUI_Button");
	}
	#endregion
}
