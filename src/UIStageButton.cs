/*
 * Holds a stage button's sprites and offers two helpers: one hides every star, the other shows or
 * hides all star backgrounds together.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIStageButton : MonoBehaviour
{
	#region Inspector variables
	public List<UISprite> Stars;
    public List<UISprite> StarsBackgroundSprites;
	public UISprite ButtonSprite;
	public UISprite BackgroundSprite;
	#endregion

	#region Enums, Structs, Interfaces, Events and Classes
	#endregion

	#region Public properties
	#endregion

	#region Unity lifecycle
	#endregion

	#region Public methods
	/// <summary>
	/// Touches only the Stars list, so star backgrounds stay as they were; use
	/// SetActiveStarBackground for those.
	/// </summary>
	public void HideAll()
	{
		for (int i = 0; i < Stars.Count; i++)
		{
			Stars[i].gameObject.SetActive(false);
		}
	}

    public void SetActiveStarBackground(bool show)
    {
        for (int i = 0; i < StarsBackgroundSprites.Count; i++)
        {
            StarsBackgroundSprites[i].gameObject.SetActive(show);
        }
    }
	#endregion

	#region Private methods
	#endregion
}
