/*
 * Runs the main menu. OnWindowInit binds each button to a handler by name, and each handler calls
 * into the game, sound, music, Chartboost or game-center controller and then plays a click sound.
 * Sound and music icons are refreshed every frame from settings, while the side and down control
 * markers are refreshed only when the window is shown or a control button is pressed.
 */
using UnityEngine;
using Common.Util;

public class UIMainViewController : ViewController
{
	#region Inspector variables
	public UIButton StartButton;
	public UIButton MoreGamesButton;
	public UIButton SoundButton;
	public UISprite SoundSprite;
	public UIButton MusicButton;
	public UISprite MusicSprite;
	public UIButton AchievementsButton;
	public UIButton LeaderboardsButton;
	public UIButton SideControlButton;
	public UIButton DownControlButton;
	public UISprite SideControlEnabledLabel;
	public UISprite DownControlEnabledLabel;
	#endregion
	
	#region Enums, Structs, Interfaces, Events and Classes
	#endregion

	#region Public properties
	#endregion

	#region Unity lifecycle
	#endregion

	#region Public methods
	public override void OnWindowInit()
	{
		StartButton.onClick.Add(new EventDelegate(this, "OnStartButtonClick"));
		MoreGamesButton.onClick.Add(new EventDelegate(this, "OnMoreGamesButtonClick"));
		SoundButton.onClick.Add(new EventDelegate(this, "OnSoundButtonClick"));
		MusicButton.onClick.Add(new EventDelegate(this, "OnMusicButtonClick"));
		AchievementsButton.onClick.Add(new EventDelegate(this, "OnAchievementsButtonClick"));
		LeaderboardsButton.onClick.Add(new EventDelegate(this, "OnLeaderboardsButtonClick"));
		SideControlButton.onClick.Add(new EventDelegate(this, "OnSideControlButtonClick"));
		DownControlButton.onClick.Add(new EventDelegate(this, "OnDownControlButtonClick"));
        
		base.OnWindowInit();
	}

	public override void OnWindowShow()
	{
        UpdateControlLabels();
		base.OnWindowShow();
	}

	/// <summary>
	/// Polling settings each frame keeps the icons in step with Switch calls, with no callback
	/// needed from the sound or music controllers.
	/// </summary>
	private void Update()
	{
		SoundSprite.spriteName = SettingsController.Instance.SettingsData.IsSoundEnabled ? "Icon_SoundOn" : "Icon_SoundOff";
		MusicSprite.spriteName = SettingsController.Instance.SettingsData.IsMusicEnabled ? "Icon_MusicOn" : "Icon_MusicOff";
	}
	#endregion

	#region Private methods
	private void OnStartButtonClick()
	{
        GameController.Instance.Chapters();
		SoundController.Instance.PlaySound("GUI_Button");
	}

	private void OnMoreGamesButtonClick()
	{
		// Opens the more-apps view through ChartboostController.
		ChartboostController.Instance.ShowMoreApps();
		SoundController.Instance.PlaySound("GUI_Button");
	}

	private void OnSoundButtonClick()
	{
		SoundController.Instance.Switch();
		SoundController.Instance.PlaySound("GUI_Button");
	}

	private void OnMusicButtonClick()
	{
		MusicController.Instance.Switch();
		SoundController.Instance.PlaySound("GUI_Button");
	}

	private void OnAchievementsButtonClick()
	{
        GameCenterController.Adapter.ShowAchievements();
		SoundController.Instance.PlaySound("GUI_Button");
	}

	private void OnLeaderboardsButtonClick()
	{
        GameCenterController.Adapter.ShowLeaderboards();
		SoundController.Instance.PlaySound("GUI_Button");
	}

	/// <summary>
	/// Side and down control are one setting: side sets IsSideControlEnabled to true, down sets it
	/// to false. The labels are redrawn at once because Update does not touch them.
	/// </summary>
	private void OnSideControlButtonClick()
	{
		SettingsController.Instance.SettingsData.IsSideControlEnabled = true;
		UpdateControlLabels();
		SoundController.Instance.PlaySound("GUI_Button");
	}

	private void OnDownControlButtonClick()
	{
		SettingsController.Instance.SettingsData.IsSideControlEnabled = false;
		UpdateControlLabels();
		SoundController.Instance.PlaySound("GUI_Button");
	}

	/// <summary>
	/// Exactly one of the two markers is active, matching the current setting.
	/// </summary>
	private void UpdateControlLabels()
	{
		SideControlEnabledLabel.gameObject.SetActive(SettingsController.Instance.SettingsData.IsSideControlEnabled);
		DownControlEnabledLabel.gameObject.SetActive(!SettingsController.Instance.SettingsData.IsSideControlEnabled);
	}
	#endregion
}
