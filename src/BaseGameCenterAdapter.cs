using System.Collections.Generic;
using Common;
using UnityEngine;

/// <summary>
/// Base for platform adapters; every method throws until a platform subclass overrides it.
/// </summary>
public class BaseGameCenterAdapter<T> : Singleton<T> where T : class
{
    /// <summary>
    /// Stores all of the leaderboards to it can be accessed
    /// anywhere.
    /// </summary>
    public Dictionary<string, Leaderboard> Leaderboards = new Dictionary<string, Leaderboard>();

    public LeaderboardScore Me;

    public virtual void Authenticate()
    {
        // Thrown so that a platform adapter missing an override fails loudly instead of silently
        // doing nothing.
        throw new System.MissingMemberException();
    }

    // Reports score to Game Center
    public virtual void ReportScore(string leaderboardId, long score)
    {
        throw new System.MissingMemberException();
    }

    // Opens in-game Game Center user interface for Leaderboards
    public virtual void ShowLeaderboards()
    {
        throw new System.MissingMemberException();
    }

    public virtual void GetLeaderboards(string[] leaderboardIds)
    {
        throw new System.MissingMemberException();
    }

    // Opens in-game Game Center user interface for Achievements
    public virtual void ShowAchievements()
    {
        throw new System.MissingMemberException();
    }

    public virtual void ReportAchievement(string achievementId, float percent)
    {
        throw new System.MissingMemberException();
    }
}
