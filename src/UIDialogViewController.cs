/*
 * Drives a generic dialog with optional OK and Cancel buttons, whose behavior callers supply
 * through two Action fields.
 */
using System;
using UnityEngine;

public class UIDialogViewController : ViewController 
{
	#region Inspector variables
	public UILabel Title;
	public UILabel Description;
	public UISprite ImageSprite;
	public UILabel OkButtonLabel;
	public UIButton OkButton;
	public UILabel CancelButtonLabel;
	public UIButton CancelButton;
	#endregion

	#region Enums, Structs, Interfaces, Events and Classes
	#endregion

	#region Public properties
	public Action OnOkClickAction;
	public Action OnCancelClickAction;
	#endregion

	#region Unity lifecycle
	#endregion

	#region Public methods
	public override void OnWindowInit()
	{
		// Either button may be missing from the layout, so each is wired only if assigned.
		if (OkButton != null)
			OkButton.onClick.Add(new EventDelegate(this, "OnOkButtonClick"));
		if (CancelButton != null)
			CancelButton.onClick.Add(new EventDelegate(this, "OnCancelButtonClick"));
		
		base.OnWindowInit();
	}
	#endregion

	#region Private methods
	/// <summary>
	/// OK resets the window object and runs the caller's action but leaves closing to that action;
	/// Cancel also hides all windows afterwards.
	/// </summary>
	public void OnOkButtonClick()
	{
		if (WindowGameObject != null)
			ResetToBeginning(WindowGameObject);
		if (OnOkClickAction != null)
			OnOkClickAction();
	}

	public void OnCancelButtonClick()
	{
		if (WindowGameObject != null)
			ResetToBeginning(WindowGameObject);
		if (OnCancelClickAction != null)
			OnCancelClickAction();

		Manager.HideAllWindows();
	}
	#endregion
}
