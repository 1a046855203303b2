/*
 * Keeps the game's running statistics in one component, loading them from persistent storage on
 * wake and writing them back on pause and quit. The nested Statistics class holds counters whose
 * setters report an achievement once a threshold is crossed. Each setter then sets a flag so that
 * achievement is reported only once, and saves immediately through the static Instance.
 */
using System;
using UnityEngine;

public class StatisticsController : MonoBehaviour
{
    #region Instance
    public static StatisticsController Instance;
    #endregion

    #region Dependency injections

	#endregion

	#region Inspector variables
	
	#endregion
	
	#region Public properties
	
	#endregion

    #region Private properties
    public Statistics StatisticsData;
    #endregion

    #region Unity lifecycle
    public void Awake()
    {
        Instance = this;
        Load();
    }
    #endregion

    #region Public methods
    #endregion

    #region Private methods
    private void Load()
    {
        Statistics statistics = ExtensionMethods.DeserializeFromPersistentDataPath<Statistics>("Statistics");
        // When nothing is loaded, StatisticsData keeps whatever value it already had, so a first
        // run starts from that value rather than null.
        if (statistics != null)
        {
            StatisticsData = statistics;
        }
    }

    public void Save()
    {
        ExtensionMethods.SaveToPersistentDataPath(StatisticsData, "Statistics");
    }

    /// <summary>
    /// Saves on every pause as well as on quit, since a mobile app may be killed while paused
    /// without OnApplicationQuit running.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        Save();
    }

    private void OnApplicationQuit()
    {
        Save();
    }
    #endregion

    #region Event handlers
	#endregion

    #region Enums, Structs, Interfaces, Events and Classes
    [Serializable]
    public class Statistics
    {
        private int _hitedElements;
        public bool HitedElementsAchievementReported;

        private int _smashedCrystals;
        public bool SmashedCrystalsAchievementReported;

        private int _recordBeated;
        public bool RecordBeatedAchievementReported;

        public bool StarsAchievementReportedChapter0;
        public bool StarsAchievementReportedChapter1;
        public bool Score20000AchievementReported;

        public int HitedElements
        {
            get { return _hitedElements; }
            set
            {
                _hitedElements = value;

                // Uses a strict greater-than, so 5000 does not report and 5001 does, while the
                // other counters use >=. The flag is set and saved at once, so later increments do
                // not report again.
                if (_hitedElements > 5000 && !HitedElementsAchievementReported)
                {
                    GameController.Instance.ReportAchievement(Achievement.HitedElements);
                    HitedElementsAchievementReported = true;
                    StatisticsController.Instance.Save();
                }
            }
        }

        public int SmashedCrystals
        {
            get { return _smashedCrystals; }
            set
            {
                _smashedCrystals = value;

                // Reaching exactly 500 reports; this setter needs both GameController.Instance and
                // StatisticsController.Instance to be set.
                if (_smashedCrystals >= 500 && !SmashedCrystalsAchievementReported)
                {
                    GameController.Instance.ReportAchievement(Achievement.SmashedCrystals);
                    SmashedCrystalsAchievementReported = true;
                    StatisticsController.Instance.Save();
                }
            }
        }

        public int RecordBeated
        {
            get { return _recordBeated; }
            set
            {
                _recordBeated = value;

                if (_recordBeated >= 20 && !RecordBeatedAchievementReported)
                {
                    GameController.Instance.ReportAchievement(Achievement.RecordBeated);
                    RecordBeatedAchievementReported = true;
                    StatisticsController.Instance.Save();
                }
            }
        }
    }
    #endregion
}
