/*
 * Wires the chapter buttons and the back button, sending each chapter click to GameController with
 * its index.
 */
using UnityEngine;

public class UIChaptersViewController : ViewController
{
	public UIButton[] ChaptersButtons;
	public UILabel[] ChapterStarLabels;
	public UILabel[] OpenLabels;
	public UILabel[] CollectLabel;
	public UIWidget[] StarsWidgets;
	public UIButton BackButton;

	public override void OnWindowInit()
	{
		for (int i = 0; i < ChaptersButtons.Length; i++)
		{
			// Handlers are bound by name, so button i needs a method named OnChapterButtonClick
			// followed by i; only 0 and 1 exist here.
			ChaptersButtons[i].onClick.Add(new EventDelegate(this, "OnChapterButtonClick" + i));
		}

		BackButton.onClick.Add(new EventDelegate(this, "OnBackButtonClick"));

		base.OnWindowInit();
	}

	public override void OnWindowShow()
	{
		base.OnWindowShow();
	}

	private void OnBackButtonClick()
	{
		WindowsController.Instance.ShowWindow("/Main");
		SoundController.Instance.PlaySound("GUI_Back");
	}

	private void OnChapterButtonClick0()
	{
		GameController.Instance.SelectChapter(0);
		SoundController.Instance.PlaySound("GUI_Button");
	}

	private void OnChapterButtonClick1()
	{
		GameController.Instance.SelectChapter(1);
		SoundController.Instance.PlaySound("GUI_Button");
	}
}
