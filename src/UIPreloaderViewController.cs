/*
 * Exposes the preloader window through a static Instance, lets callers fade its Darkener sprite by
 * alpha, and forces a garbage collection when it is disabled.
 */
using System;
using UnityEngine;

public class UIPreloaderViewController : ViewController
{
    public static UIPreloaderViewController Instance;

	#region Inspector variables
	public UISprite Darkener;
	#endregion

	#region Enums, Structs, Interfaces, Events and Classes
	#endregion

	#region Public properties
	#endregion

	#region Unity lifecycle
    public override void OnWindowInit()
    {
        // Instance stays null until this window has been initialised.
        Instance = this;
        base.OnWindowInit();
    }

	public override void OnWindowShow()
	{
		base.OnWindowShow();
	}
	#endregion

	#region Public methods
	#endregion

	#region Private methods
	public void ShowTexture(float alpha)
	{
		Darkener.color = new Color(1, 1, 1, alpha);
	}

	private void OnDisable()
	{
		GC.Collect();
	}
	#endregion
}
