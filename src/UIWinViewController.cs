/*
 * Win window that animates the stage result and then records it. OnWindowShow clears the widgets
 * and starts ProcessCountScores, which counts the stage score and then the ball bonus up on
 * ScoresLabel, lighting stars as the total passes GameController.CheckStars thresholds. When
 * counting ends it checks for a new record, reports achievements once, saves progress and reveals
 * the next-stage buttons. Main and Restart drain the stored enumerator so that this ending work
 * runs before leaving.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// UIWin view controller.
/// </summary>
public class UIWinViewController : ViewController
{
    public UIButton MainButton;

    public UIButton RestartButton;

    public UIButton NextButton;

    public UIButton NextChapterButton;

    public UILabel ScoresLabel;

    public UISprite[] StarsSprites;

    public UISprite BallSprite;

    public UILabel BallsCountLabel;

    public UILabel BallsScoreLabel;

    public UIWidget NewRecordWidget;

    public UILabel NewRecordLabel;

    /// <summary>
    /// Holds the very enumerator StartCoroutine runs, so advancing it by hand moves the coroutine's
    /// position too.
    /// </summary>
    private IEnumerator _countScores;

    public override void OnWindowInit()
    {
        MainButton.onClick.Add(new EventDelegate(this, "OnMainButtonClick"));
        RestartButton.onClick.Add(new EventDelegate(this, "OnRestartButtonClick"));
        NextButton.onClick.Add(new EventDelegate(this, "OnNextButtonClick"));
        NextChapterButton.onClick.Add(new EventDelegate(this, "OnNextChapterButtonClick"));
        base.OnWindowInit();
    }

    public override void OnWindowShow()
    {
        Reset();
        // Revealed only at the end of ProcessCountScores, so Next and Next Chapter cannot be
        // clicked before progress is saved.
        NextButton.gameObject.SetActive(false);
        NextChapterButton.gameObject.SetActive(false);
        SoundController.Instance.PlaySound("GUI_Win", false);

        // Kept so that Main and Restart can finish the count at once.
        StartCoroutine(_countScores = ProcessCountScores());

        base.OnWindowShow();
    }

    /// <summary>
    /// Reset all UI stuff.
    /// </summary>
    public void Reset()
    {
        // SwitchStars only ever turns stars on, so this is what turns them off between shows.
        for (int i = 0; i < StarsSprites.Length; i++)
        {       
            StarsSprites[i].gameObject.SetActive(false);
        }

        ScoresLabel.text = 0 + string.Empty;
        BallSprite.gameObject.SetActive(false);
        BallsCountLabel.text = 0 + string.Empty;
        BallsScoreLabel.text = 0 + string.Empty;
        NewRecordWidget.gameObject.SetActive(false);
    }

    private IEnumerator ProcessCountScores()
    {
        int scores = 0;
        // The label updates every step points, about 30 times per count; a score of 900 gives step
        // 30 and updates at 30, 60 and so on up to 900, while a score under 30 gives step 1.
        int step = Mathf.Max(1, ChapterController.Instance.CurrentStage.Score / 30);

        for (int i = 1; i <= ChapterController.Instance.CurrentStage.Score; i++)
        {
            scores++;

            if (scores % step == 0)
            {
                ScoresLabel.text = scores + string.Empty;

                UITweener tweener = ScoresLabel.GetComponent<UITweener>();

                if (tweener != null)
                {
                    tweener.ResetToBeginning();
                    tweener.PlayForward();
                }

                SoundController.Instance.PlaySound("GUI_Countscores", true);
                // Waits one frame only on label updates; the other increments run within the same
                // frame.
                yield return null;
            }       

            // Stars are checked after every point, so each threshold lights its star as the count
            // passes it.
            SwitchStars(GameController.Instance.CheckStars(scores));
        }

        scores = ChapterController.Instance.CurrentStage.Score;
        SwitchStars(GameController.Instance.CheckStars(scores));

        if (GameController.Instance.CurrentShots < GameController.Instance.CurrentFigure.ShotsCount)
        {
            BallSprite.gameObject.SetActive(true);
        }

        BallsCountLabel.text = GameController.Instance.BallsRemain + string.Empty;
        BallsScoreLabel.text = GameController.Instance.ScoresForBalls + string.Empty;

        // scores carries on from the stage total, so the modulo test uses the running total: stage
        // 900 with bonus 300 gives step 10 and updates at 910, 920 and so on up to 1200.
        step = Mathf.Max(1, GameController.Instance.ScoresForBalls / 30);

        for (int i = 1; i <= GameController.Instance.ScoresForBalls; i++)
        {
            scores++;

            if (scores % step == 0)
            {
                ScoresLabel.text = scores + string.Empty;

                UITweener tweener = ScoresLabel.GetComponent<UITweener>();

                if (tweener != null)
                {
                    tweener.ResetToBeginning();
                    tweener.PlayForward();
                }

                SoundController.Instance.PlaySound("GUI_Countscores", true);
                yield return null;
            }       

            SwitchStars(GameController.Instance.CheckStars(scores));
        }

        // Sets the exact final total in case the last increment did not land on a step.
        scores = ChapterController.Instance.CurrentStage.Score + GameController.Instance.ScoresForBalls;
        ScoresLabel.text = scores + string.Empty;
        SwitchStars(GameController.Instance.CheckStars(scores));

        // ComputeProgress receives the final total and its stars and returns the earlier score
        // that the record check below compares against.
        int previousScore = ChapterController.Instance.ComputeProgress(GameController.Instance.CurrentChapterNumber, GameController.Instance.CurrentStageNumber, scores, GameController.Instance.CheckStars(scores));

        // A previous score of 0 or less shows no record; only a positive previous score below the
        // new total counts as beaten, and the label then shows that old score.
        if (previousScore > 0)
        {
            if (previousScore < scores)
            {           
                NewRecordWidget.gameObject.SetActive(true);
                SoundController.Instance.PlaySound("GUI_NewRecord", false);
                NewRecordLabel.text = previousScore + string.Empty;

                UITweener tweener = NewRecordWidget.GetComponent<UITweener>();

                if(tweener != null)
                {
                    tweener.ResetToBeginning();
                    tweener.PlayForward();
                }

                // Passes ChapterController.TotalScore, not this stage's total, along with 1.
                GameController.Instance.ReportScore(1, ChapterController.Instance.TotalScore);
                StatisticsController.Instance.StatisticsData.RecordBeated++;
            }
        }

        // The all-stars check runs only for a chapter holding exactly 30 stage entries, each of
        // which must have at least 3 stars.
        if (ChapterController.Instance.Chapters[GameController.Instance.CurrentChapterNumber].Stages.Count == 30)
        {
            bool needAchievement = true;

            for (int i = 0; i < ChapterController.Instance.Chapters[GameController.Instance.CurrentChapterNumber].Stages.Count; i++)
            {
                if (ChapterController.Instance.Chapters[GameController.Instance.CurrentChapterNumber].Stages[i].Stars < 3)
                {
                    needAchievement = false;
                    break;
                }
            }

            if (needAchievement)
            {
                if (GameController.Instance.CurrentChapterNumber == 0)
                {
                    // The flag is saved at once so the achievement is reported only once per
                    // chapter.
                    if (!StatisticsController.Instance.StatisticsData.StarsAchievementReportedChapter0)
                    {
                        GameController.Instance.ReportAchievement(3);
                        StatisticsController.Instance.StatisticsData.StarsAchievementReportedChapter0 = true;
                        StatisticsController.Instance.Save();
                    }
                }   
                else if (GameController.Instance.CurrentChapterNumber == 1)
                {
                    if (!StatisticsController.Instance.StatisticsData.StarsAchievementReportedChapter1)
                    {
                        GameController.Instance.ReportAchievement(6);
                        StatisticsController.Instance.StatisticsData.StarsAchievementReportedChapter1 = true;
                        StatisticsController.Instance.Save();
                    }
                }
            }
        }

        // Uses the total including the ball bonus; the saved flag makes this a one-time report.
        if (scores >= 20000 && !StatisticsController.Instance.StatisticsData.Score20000AchievementReported)
        {           
            GameController.Instance.ReportAchievement(5);
            StatisticsController.Instance.StatisticsData.Score20000AchievementReported = true;
            StatisticsController.Instance.Save();           
        }

        // Stage progress is saved once the count finishes; Main and Restart finish it at once.
        ChapterController.Instance.Save();

        // Stage 29 counts as the last; NextChapter appears only after stage 29 of chapter 0 when
        // that chapter has at least 60 stars.
        NextButton.gameObject.SetActive(GameController.Instance.CurrentStageNumber < 29);
        NextChapterButton.gameObject.SetActive(GameController.Instance.CurrentStageNumber == 29 && GameController.Instance.CurrentChapterNumber == 0 && ChapterController.Instance.Chapters[GameController.Instance.CurrentChapterNumber].TotalStars >= 60);

        yield return null;
    }

    /// <summary>
    /// Turns on each star below the given count that is still off and plays a sound for that star
    /// only; stars already on stay on and silent.
    /// </summary>
    public void SwitchStars(int stars)
    {
        for (int i = 0; i < StarsSprites.Length; i++)
        {
            if (i < stars && !StarsSprites[i].gameObject.activeSelf)
            {
                StarsSprites[i].gameObject.SetActive(true);
                SoundController.Instance.PlaySound("GUI_Star", false);
            }
        }
    }

    public void OnMainButtonClick()
    {
        // Runs the rest of the count in this frame, including the record check, reports and saves
        // at its end; each yield just returns to this loop.
        while (_countScores.MoveNext()) { }
        GameController.Instance.MainMenu();
        SoundController.Instance.PlaySound("GUI_Back", false);
    }

    public void OnRestartButtonClick()
    {
        while (_countScores.MoveNext()) { }
        GameController.Instance.Restart();
        SoundController.Instance.PlaySound("GUI_Button", false);
    }

    public void OnNextButtonClick()
    {
        // No drain is needed: this button is only shown after the count has finished.
        GameController.Instance.NextStage();
        SoundController.Instance.PlaySound("GUI_Button", false);
    }

    public void OnNextChapterButtonClick()
    {
        GameController.Instance.Chapters();
        SoundController.Instance.PlaySound("GUI_Button", false);
    }

    /// <summary>
    /// Stops counting when the window is hidden; Main and Restart have finished it by then, so the
    /// save and reports at the end of the count have run.
    /// </summary>
    private void OnDisable()
    {
        StopAllCoroutines();
    }
}
