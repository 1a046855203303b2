/*
 * Shows a dialog by path and makes its OK action the caller's completion callback; no text or
 * image is filled in.
 */
using UnityEngine;

public class DialogsQueueWindowController : WindowsController 
{
	public static DialogsQueueWindowController Instance;

	public void Awake()
	{
		Instance = this;
	}

	public void ShowDialog(string path, System.Action onShowingCompleteAction, object parameter)
	{
		ShowWindow (path, parameter);

		UIDialogViewController viewController = ActiveWindowObject.GetComponent<UIDialogViewController> ();

		viewController.OnOkClickAction = onShowingCompleteAction;
	}
}
