/*
 * Sets a chapter button's tint, its lock, collect and open overlays, its star counter and its star
 * total from how many chapters ChapterController holds. All of it is recomputed whenever the
 * button is enabled.
 */
using UnityEngine;

public class UIChapterButton : MonoBehaviour
{
    public int ChapterNumber;

	public UIWidget LockedWidget;
	public UIWidget CollectWidget;
	public UIWidget OpenWidget;
	public UISprite ButtonSprite;
	public UIWidget StarCounterWidget;
	public UILabel ChapterStarsLabel;

	public void OnEnable()
	{
		// Buttons past the last existing chapter are greyed; the last chapter and earlier ones are
		// white.
		if (ChapterNumber > ChapterController.Instance.Chapters.Count - 1)
		{
			ButtonSprite.color = new Color(90f / 255f, 90f / 255f, 90f / 255f);	
		}
		else if (ChapterNumber == ChapterController.Instance.Chapters.Count - 1)
		{
			ButtonSprite.color = new Color(255f / 255f, 255f / 255f, 255f / 255f);		
		}
		else
		{
			ButtonSprite.color = new Color(255f / 255f, 255f / 255f, 255f / 255f);	
		}

		// The next chapter opens only when the last chapter has exactly 30 stages and at least 60
		// stars. Example: one chapter with 30 stages and 45 stars makes button 1 grey, locked and
		// collecting, with Open hidden, no star counter and a label of 0.
		OpenWidget.gameObject.SetActive((ChapterController.Instance.Chapters.Count > 0) && (ChapterController.Instance.Chapters.Count == ChapterNumber) && ChapterController.Instance.Chapters[ChapterController.Instance.Chapters.Count - 1].Stages.Count == 30 && !(ChapterController.Instance.Chapters[ChapterController.Instance.Chapters.Count - 1].TotalStars < 60));
		LockedWidget.gameObject.SetActive((ChapterController.Instance.Chapters.Count > 0) && ChapterNumber > ChapterController.Instance.Chapters.Count - 1 && ((ChapterController.Instance.Chapters[ChapterController.Instance.Chapters.Count - 1].TotalStars < 60) || (ChapterController.Instance.Chapters[ChapterController.Instance.Chapters.Count - 1].Stages.Count < 30)));
		CollectWidget.gameObject.SetActive((ChapterController.Instance.Chapters.Count > 0) && ChapterNumber > ChapterController.Instance.Chapters.Count - 1 && ChapterController.Instance.Chapters[ChapterController.Instance.Chapters.Count - 1].TotalStars < 60);
	    StarCounterWidget.gameObject.SetActive((ChapterController.Instance.Chapters.Count > 0) && ChapterNumber < ChapterController.Instance.Chapters.Count);
		ChapterStarsLabel.text = ((ChapterController.Instance.Chapters.Count > ChapterNumber) ? ChapterController.Instance.Chapters[ChapterNumber].TotalStars : 0) + string.Empty;
	}
}
