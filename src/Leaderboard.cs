/*
 * Data holders for loaded leaderboards: a Leaderboard pairs a title with its list of
 * LeaderboardScore entries, and the Play Games adapter builds both from service scores.
 */
using System.Collections.Generic;

public class Leaderboard
{
    public string Title;
    public List<LeaderboardScore> LeaderboardScores;

    public Leaderboard(string title, List<LeaderboardScore> leaderboardScores)
    {
        Title = title;
        LeaderboardScores = leaderboardScores;
    }
}

public class LeaderboardScore
{
    public string Category;
    public string FormattedValue;
    public long Value;
    public ulong Context;
    public System.DateTime Date;
    public string PlayerId;
    public int Rank = 0;
    public bool IsFriend = false;
    public string Alias = string.Empty;
    public int MaxRange = 0;
    public string AvatarPath;

    /// <summary>
    /// Context, Date, PlayerId, IsFriend, MaxRange and AvatarPath are not set here and keep their
    /// defaults until a caller assigns them.
    /// </summary>
    public LeaderboardScore(string category, string formattedValue, int rank, long value, string alias)
    {
        Category = category;
        FormattedValue = formattedValue;
        Value = value;
        Alias = alias;
        Rank = rank;
    }
}
