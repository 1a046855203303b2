/*
 * Stage-select window for the currently selected chapter. OnWindowInit wires each stage button to
 * a handler found by name and the back button to its own. OnWindowShow restyles every button from
 * the chapter's stage list each time the window appears. The count of entries in that list sets
 * each button's state: buttons before it show earned stars, the button at it is marked as next,
 * and later buttons are greyed. A click starts the stage matching the handler's number or returns
 * to chapter selection.
 */
using UnityEngine;

/// <summary>
/// Uistage menu view controller.
/// </summary>
public class UIStagesViewController : ViewController
{
    /// <summary>
    /// Order matters: the button at index i is bound to OnStageButtonClick with i appended and is
    /// styled from stage entry i.
    /// </summary>
    public UIButton[] StagesButtons;

    public UIButton BackButton;

    public override void OnWindowInit()
    {
        for (int i = 0; i < StagesButtons.Length; i++)
        {
            // EventDelegate finds the method by this name string, and handlers exist for indexes 0
            // to 29 only, so more than 30 buttons would name methods this class does not define.
            StagesButtons[i].onClick.Add(new EventDelegate(this, "OnStageButtonClick" + i));
        }

        BackButton.onClick.Add(new EventDelegate(this, "OnBackButtonClick"));
        base.OnWindowInit();
    }

    /// <summary>
    /// Reads GameController.Instance.CurrentSelectedChapterNumber, so the chapter must be chosen
    /// before the window is shown.
    /// </summary>
    public override void OnWindowShow()
    {
        for (int i = 0; i < StagesButtons.Length; i++)
        {
            // Each stage button is expected to carry a UIStageButton component, which holds the
            // sprites and stars restyled below.
            UIStageButton currentButton = StagesButtons[i].GetComponent<UIStageButton>();

            // Chapter 0 gets one background sprite and every other chapter gets the other.
            currentButton.BackgroundSprite.spriteName = GameController.Instance.CurrentSelectedChapterNumber == 0 ? "Button_Level" : "fon_level_2";

            // Only buttons with a stage entry show stars; an entry with Stars of 2 activates star
            // objects 0 and 1 and hides the rest.
            if (i < ChapterController.Instance.Chapters[GameController.Instance.CurrentSelectedChapterNumber].Stages.Count)
            {
                for (int j = 0; j < currentButton.Stars.Count; j++)
                {
                    currentButton.Stars[j].gameObject.SetActive(j < ChapterController.Instance.Chapters[GameController.Instance.CurrentSelectedChapterNumber].Stages[i].Stars);
                }
            }
            else
            {
                // Buttons past the end of the list have their contents hidden through HideAll.
                currentButton.HideAll();
            }

            // Example with 3 stage entries: buttons 0 to 2 get the green tint, button 3 the red
            // one, and buttons 4 onward the grey one.
            if (i >= ChapterController.Instance.Chapters[GameController.Instance.CurrentSelectedChapterNumber].Stages.Count + 1)
            {
                currentButton.ButtonSprite.color = new Color(200.0f / 255.0f, 200.0f / 255.0f, 200.0f / 255.0f);
            }
            else if (i == ChapterController.Instance.Chapters[GameController.Instance.CurrentSelectedChapterNumber].Stages.Count)
            {
                // Marks the single button right after the last stage entry.
                currentButton.ButtonSprite.color = new Color(255.0f / 255.0f, 0.0f / 255.0f, 0.0f / 255.0f);
            }
            else
            {
                // Reached only by buttons that have a stage entry.
                currentButton.ButtonSprite.color = new Color(100.0f / 255.0f, 200.0f / 255.0f, 100.0f / 255.0f);
            }

            // The star background shows for the same buttons that show stars.
            currentButton.SetActiveStarBackground(i < ChapterController.Instance.Chapters[GameController.Instance.CurrentSelectedChapterNumber].Stages.Count);
        }

        base.OnWindowShow();
    }

    /// <summary>
    /// Makes the same GameController.Chapters call as the win window's next-chapter button.
    /// </summary>
    private void OnBackButtonClick()
    {
        GameController.Instance.Chapters();
        SoundController.Instance.PlaySound("GUI_Back", false);
    }

    /// <summary>
    /// Each numbered handler differs only in the stage index it passes, which is the button's
    /// position in StagesButtons counted from 0.
    /// </summary>
    private void OnStageButtonClick0() 
    {
        GameController.Instance.StartStage(0);
        SoundController.Instance.PlaySound("GUI_Button", false);
    }

    private void OnStageButtonClick1() 
    {
        GameController.Instance.StartStage(1);
        SoundController.Instance.PlaySound("GUI_Button", false);
    }

    private void OnStageButtonClick2() 
    {
        GameController.Instance.StartStage(2);
        SoundController.Instance.PlaySound("GUI_Button", false);
    }

    private void OnStageButtonClick3()
    {
        GameController.Instance.StartStage(3);
        SoundController.Instance.PlaySound("GUI_Button", false);
    }

    private void OnStageButtonClick4()
    {
        GameController.Instance.StartStage(4);
        SoundController.Instance.PlaySound("GUI_Button", false);
    }

    private void OnStageButtonClick5()
    {
        GameController.Instance.StartStage(5);
        SoundController.Instance.PlaySound("GUI_Button", false);
    }

    private void OnStageButtonClick6()
    {
        GameController.Instance.StartStage(6);
        SoundController.Instance.PlaySound("GUI_Button", false);
    }

    private void OnStageButtonClick7()
    {
        GameController.Instance.StartStage(7);
        SoundController.Instance.PlaySound("GUI_Button", false);
    }

    private void OnStageButtonClick8()
    {
        GameController.Instance.StartStage(8);
        SoundController.Instance.PlaySound("GUI_Button", false);
    }

    private void OnStageButtonClick9()
    {
        GameController.Instance.StartStage(9);
        SoundController.Instance.PlaySound("GUI_Button", false);
    }

    private void OnStageButtonClick10()
    {
        GameController.Instance.StartStage(10);
        SoundController.Instance.PlaySound("GUI_Button", false);
    }

    private void OnStageButtonClick11()
    {
        GameController.Instance.StartStage(11);
        SoundController.Instance.PlaySound("GUI_Button", false);
    }

    private void OnStageButtonClick12()
    {
        GameController.Instance.StartStage(12);
        SoundController.Instance.PlaySound("GUI_Button", false);
    }

    private void OnStageButtonClick13()
    {
        GameController.Instance.StartStage(13);
        SoundController.Instance.PlaySound("GUI_Button", false);
    }

    private void OnStageButtonClick14()
    {
        GameController.Instance.StartStage(14);
        SoundController.Instance.PlaySound("GUI_Button", false);
    }

    private void OnStageButtonClick15()
    {
        GameController.Instance.StartStage(15);
        SoundController.Instance.PlaySound("GUI_Button", false);
    }

    private void OnStageButtonClick16()
    {
        GameController.Instance.StartStage(16);
        SoundController.Instance.PlaySound("GUI_Button", false);
    }

    private void OnStageButtonClick17()
    {
        GameController.Instance.StartStage(17);
        SoundController.Instance.PlaySound("GUI_Button", false);
    }

    private void OnStageButtonClick18()
    {
        GameController.Instance.StartStage(18);
        SoundController.Instance.PlaySound("GUI_Button", false);
    }

    private void OnStageButtonClick19()
    {
        GameController.Instance.StartStage(19);
        SoundController.Instance.PlaySound("GUI_Button", false);
    }

    private void OnStageButtonClick20()
    {
        GameController.Instance.StartStage(20);
        SoundController.Instance.PlaySound("GUI_Button", false);
    }

    private void OnStageButtonClick21()
    {
        GameController.Instance.StartStage(21);
        SoundController.Instance.PlaySound("GUI_Button", false);
    }

    private void OnStageButtonClick22()
    {
        GameController.Instance.StartStage(22);
        SoundController.Instance.PlaySound("GUI_Button", false);
    }

    private void OnStageButtonClick23()
    {
        GameController.Instance.StartStage(23);
        SoundController.Instance.PlaySound("GUI_Button", false);
    }

    private void OnStageButtonClick24()
    {
        GameController.Instance.StartStage(24);
        SoundController.Instance.PlaySound("GUI_Button", false);
    }

    private void OnStageButtonClick25()
    {
        GameController.Instance.StartStage(25);
        SoundController.Instance.PlaySound("GUI_Button", false);
    }

    private void OnStageButtonClick26()
    {
        GameController.Instance.StartStage(26);
        SoundController.Instance.PlaySound("GUI_Button", false);
    }

    private void OnStageButtonClick27()
    {
        GameController.Instance.StartStage(27);
        SoundController.Instance.PlaySound("GUI_Button", false);
    }

    private void OnStageButtonClick28()
    {
        GameController.Instance.StartStage(28);
        SoundController.Instance.PlaySound("GUI_Button", false);
    }

    /// <summary>
    /// Index 29 is the last handler, so 30 is the most stage buttons this window can wire;
    /// UIWinViewController likewise treats stage 29 as a chapter's last.
    /// </summary>
    private void OnStageButtonClick29()
    {
        GameController.Instance.StartStage(29);
        SoundController.Instance.PlaySound("GUI_Button", false);
    }
}
