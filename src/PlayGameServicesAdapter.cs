/*
 * Routes the game's leaderboard and achievement calls to Play Game Services through the
 * PlayGameServices and GPGManager classes. Start subscribes to the manager's events and begins
 * sign-in, and each public call checks sign-in state when it runs. Game-side ids are translated to
 * service ids before reporting. Loaded scores come back later through loadScoresSucceededEvent,
 * where OnLeaderboardLoaded maps their ids back and stores them in the inherited Leaderboards
 * dictionary.
 */
using System.Collections.Generic;
using Common.Util;
using Renromex;
using UnityEngine;

public class PlayGameServicesAdapter : BaseGameCenterAdapter<PlayGameServicesAdapter>
{
    public bool IsAuthenticated
    {
        get
        {
            // Queried on every access, so no sign-in state is cached here.
            return PlayGameServices.isSignedIn();
        }
    }

    protected override void Start()
    {
        // Subscribing before Authenticate means the sign-in started below already has its handlers
        // in place.
        GPGManager.authenticationSucceededEvent += OnPlayerAuthenticated;
        // loadScoresSucceededEvent gets two handlers: this one stores the scores, and the one
        // added below only logs.
        GPGManager.loadScoresSucceededEvent += OnLeaderboardLoaded;

        GPGManager.authenticationFailedEvent += OnAuthFailedHandler;
        GPGManager.loadScoresFailedEvent += OnLoadScoresFailedHandler;
        GPGManager.loadScoresSucceededEvent += OnLoadScoresSuccededHandler;
        GPGManager.profileImageLoadedAtPathEvent += OnLoadedImagePathHandler;

        Authenticate();
        base.Start();
    }

    /// <summary>
    /// Authenticate the silly player.
    /// </summary>
    public override void Authenticate()
    {
        // The check keeps this Start and GameCenterController.Start from both starting a sign-in
        // once the player is signed in.
        if (!IsAuthenticated)
        {
            PlayGameServices.authenticate();
        }
    }

    /// <summary>
    /// Opens in-game Game Center user interface for Leaderboards
    /// </summary>
    public override void ShowLeaderboards()
    {
        // When signed out this only starts sign-in and the leaderboard screen does not open, so
        // the caller must call again after sign-in succeeds.
        if (!IsAuthenticated)
        {
            PlayGameServices.authenticate();
        }
        else
        {
            PlayGameServices.showLeaderboards();
        }
    }

    /// <summary>
    /// Opens in-game Game Center user interface for Achievements
    /// </summary>
    public override void ShowAchievements()
    {
        if (!IsAuthenticated)
        {
            PlayGameServices.authenticate();
        }
        else
        {
            PlayGameServices.showAchievements();
        }
    }

    /// <summary>
    /// Reports score to Play Services leaderboards
    /// </summary>
    public override void ReportScore(string leaderboardId, long score)
    {
        // The id is mapped before the sign-in check; an id with no mapping reaches submitScore as
        // an empty string.
        leaderboardId = GetLeaderboardIDFromIOS(leaderboardId);

        // Scores reported while signed out are dropped, not queued.
        if (!IsAuthenticated)
        {
            return;
        }
        
        PlayGameServices.submitScore(leaderboardId, score);
    }

    public override void GetLeaderboards(string[] leaderboardIds)
    {             
        if(!IsAuthenticated)
        {
            Debug.Log("Not authed!");
            return;
        }

        // Ids go out as service ids, since OnLeaderboardLoaded maps returned ids back; results
        // arrive later through loadScoresSucceededEvent, not from this call.
        for (int i = 0; i < leaderboardIds.Length; i++)
        {
            Debug.Log(leaderboardIds[i]);
            PlayGameServices.loadScoresForLeaderboard( leaderboardIds[i], GPGLeaderboardTimeScope.AllTime, false, false );
        }
    }

    /// <summary>
    /// Treats the whole batch as one leaderboard, filed under the mapped id of its last score. An
    /// empty batch, or one whose last id has no mapping, leaves leaderboardId empty and stores
    /// nothing.
    /// </summary>
    private void OnLeaderboardLoaded(List<GPGScore> scores)
    {
        List<LeaderboardScore> leaderboardScores = new List<LeaderboardScore>();
        
        string leaderboardId = string.Empty;
        string title = string.Empty;

        foreach(var sc in scores)
        {
            leaderboardId = GetLeaderboardIOSID(sc.leaderboardId);
            // The stored title is the raw service id, while the dictionary key is the mapped
            // game-side id.
            title = sc.leaderboardId;
            LeaderboardScore score = new LeaderboardScore(GetLeaderboardIOSID(sc.leaderboardId), sc.formattedScore, (int)sc.rank, sc.value, sc.displayName);
            score.AvatarPath = sc.avatarUrl;
            leaderboardScores.Add(score);
        }
        
        if(!string.IsNullOrEmpty(leaderboardId))
        {          
            // Replacing only the score list keeps the existing Leaderboard object and its first
            // title, so references held elsewhere see the new scores.
            if(Leaderboards.ContainsKey(leaderboardId)) //update existing leaderboard
            {                              
                Leaderboards[leaderboardId].LeaderboardScores = leaderboardScores;
            }
            else //create a new one
            {
                Leaderboards.Add(leaderboardId, new Leaderboard(title, leaderboardScores));
            }
        }
    }

    private void OnLoadedImagePathHandler(string obj)
    {
        
    }

    /// <summary>
    /// Reports the achievement.
    /// </summary>
    /// <param name="achievementId">Achievement identifier.</param>
    /// <param name="percent">Percent.</param>
    public override void ReportAchievement(string achievementId, float percent)
    {
        // Mapped first, as in ReportScore; while signed out the report is dropped.
        achievementId = GetAchievementIDFromIOS(achievementId);

        if (!IsAuthenticated)
        {       
            return;
        }
        
        PlayGameServices.unlockAchievement(achievementId, true);
    }
    
    private void OnLoadScoresFailedHandler(string arg1, string arg2)
    {
        Debug.Log("FAILED TO LOAD LEADERBOARDS : " + arg1 + " --- " + arg2);
    }
    
    private void OnLoadScoresSuccededHandler(List<GPGScore> obj)
    {
        Debug.Log("LEADERBOARDS LOADED.");
    }
    
    private void OnPlayerAuthenticated(string param)
    {
        Debug.Log("Google Auth OK: " + param);
    }
    
    private void OnAuthFailedHandler(string obj)
    {
        Debug.Log("Google Auth Failed: " + obj);
    }

    /// <summary>
    /// Maps a service id to a game-side id, the reverse of GetLeaderboardIDFromIOS; an unknown id
    /// logs a warning and yields an empty string.
    /// </summary>
    private string GetLeaderboardIOSID(string androidID)
    {
        string result = string.Empty;

        switch(androidID)
        {
            case "YOUR_LEADERBOARD_ID_1":
                result = "crystalhit.leaderboard.1";
                break;
            case "YOUR_LEADERBOARD_ID_2":
                result = "crystalhit.leaderboard.2";
                break;
            default:
                Debug.LogWarning("BAD ANDROID LEADERBOARD ID PASSED. " + androidID);
                break;
        }

        return result;
    }

    /// <summary>
    /// Maps a game-side id to a service id for ReportScore; an unknown id logs a warning and yields
    /// an empty string.
    /// </summary>
    private string GetLeaderboardIDFromIOS(string iosID)
    {
        string result = string.Empty;
        
        switch(iosID)
        {
            case "crystalhit.leaderboard.1":
                result = "YOUR_LEADERBOARD_ID_1";
                break;
            case "crystalhit.leaderboard.2":
                result = "YOUR_LEADERBOARD_ID_2";
                break;
            default:
                Debug.LogWarning("BAD ANDROID (iosID) LEADERBOARD ID PASSED. " + iosID);
                break;
        }
        
        return result;
    }

    /// <summary>
    /// Only achievements 1 to 6 are mapped; any other id becomes an empty string.
    /// </summary>
    private string GetAchievementIDFromIOS(string iosID)
    {
        string result = string.Empty;

        switch(iosID)
        {
            case "crystalhit.achievement.1":
                result = "YOUR_ACHIEVEMENT_ID_1";
                break;
            case "crystalhit.achievement.2":
                result = "YOUR_ACHIEVEMENT_ID_2";
                break;
            case "crystalhit.achievement.3":
                result = "YOUR_ACHIEVEMENT_ID_3";
                break;
            case "crystalhit.achievement.4":
                result = "YOUR_ACHIEVEMENT_ID_4";
                break;
            case "crystalhit.achievement.5":
                result = "YOUR_ACHIEVEMENT_ID_5";
                break;
            case "crystalhit.achievement.6":
                result = "YOUR_ACHIEVEMENT_ID_6";
                break;
            default:
                Debug.LogWarning("BAD IOS ACHIEVEMENT ID PASSED.");
                break;
        }

        return result;
    }
}
