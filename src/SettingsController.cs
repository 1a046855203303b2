/*
 * Holds the player's settings, loading them from persistent storage in Awake and writing them back
 * on pause, on quit and after each review check. Other controllers read and toggle SettingsData
 * directly through Instance.
 */
using UnityEngine;

public class SettingsController : MonoBehaviour
{
    public static SettingsController Instance;

    public Settings SettingsData;

    #region Data classes

    [System.Serializable]
    public class Settings
    {
        public bool IsSoundEnabled = true;
        public bool IsMusicEnabled = true;
        public bool IsSideControlEnabled;
        public System.DateTime ReviewLastDate = new System.DateTime();
        public bool IsReviewShown = false;

        public int ReviewDelay = 3;
    }

    #endregion

    #region Singleton

    public void Awake()
    {
        Instance = this;
        // Loading in Awake puts the settings in place before any Start method, such as the music
        // controller's, reads them.
        Load();
    }

    #endregion

    void Start ()
	{
	    CheckReviewTimer();
	}

	void Load()
	{
	    Settings data = ExtensionMethods.DeserializeFromPersistentDataPath<Settings>("Settings");

        // When nothing is loaded, SettingsData keeps its serialized defaults.
        if (data != null)
        {
            SettingsData = data;
        }

    }

    public void Save()
    {
        ExtensionMethods.SaveToPersistentDataPath(SettingsData, "Settings");
    }

    public void CheckReviewTimer()
    {
        // A default ReviewLastDate is the earliest DateTime value, so such settings pass the day
        // check at once. Reaching stage 15 asks for a review regardless of the time passed.
        if (System.DateTime.Now.Subtract(SettingsData.ReviewLastDate).TotalDays > SettingsData.ReviewDelay || GameController.Instance.CurrentStageNumber == 15)
        {
            EtceteraAndroid.askForReviewNow("Leave as a review.", "Please rate the game.", false);
            SettingsData.ReviewLastDate = System.DateTime.Now;
        }

        Save();
    }

    #region Actions

    void OnApplicationPause(bool pauseStatus)
    {
        Save();
    }

    void OnApplicationQuit()
    {
        Save();
    }
    #endregion

}
