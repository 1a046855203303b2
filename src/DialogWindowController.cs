/*
 * Shows a dialog window by path and fills in its title, description, image and button labels. It
 * then wires the OK and cancel callbacks and plays the window's opening tweens.
 */
using UnityEngine;
using System;

public class DialogWindowController : WindowsController 
{
	public static DialogWindowController Instance;

	public void Awake()
	{
		Instance = this;
	}

	public void ShowDialog(string path, string title, string description, string spriteName, string okButtonText, string cancelButtonText, Action onOkClickAction, Action onCancelClickAction, object parameter)
	{
		ShowWindow (path, parameter);

		// This is read right after ShowWindow; if the shown window has no UIDialogViewController,
		// GetComponent returns null and the lines below throw.
		UIDialogViewController viewController = ActiveWindowObject.GetComponent<UIDialogViewController> ();

		// Each label is optional and a missing widget is skipped, but both callbacks are always
		// assigned, even when null.
		if (viewController.Title != null) 
		{
			viewController.Title.text = title;
		}

		if (viewController.Description != null) 
		{
			viewController.Description.text = description;
		}

		if (viewController.ImageSprite != null) 
		{
			viewController.ImageSprite.spriteName = spriteName;
		}

		if (viewController.OkButtonLabel != null) 
		{
			viewController.OkButtonLabel.text = okButtonText;
		}

		if (viewController.CancelButtonLabel != null) 
		{
			viewController.CancelButtonLabel.text = cancelButtonText;
		}

		viewController.OnOkClickAction = onOkClickAction;

		viewController.OnCancelClickAction = onCancelClickAction;

		viewController.PlayForward (viewController.WindowGameObject);
	}
}
