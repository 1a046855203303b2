using UnityEngine;

/// <summary>
/// Adapter that does nothing, for platforms
/// without leaderboard features.
/// </summary>
public class StubGCAdapter : BaseGameCenterAdapter<StubGCAdapter>
{
    #region public methods

    public bool IsAuthenticated
    {
        get
        {
            // Always false, so code that tests sign-in never takes the signed-in path.
            return false;
        }
    }

    protected override void Start()
    {
        base.Start();
    }

    public override void Authenticate()
    {

    }

    public override void ReportScore(string leaderboardId, long score)
    {

    }

    public override void GetLeaderboards(string[] leaderboardIds)
    {

    }

    private void OnLeaderboardLoaded(object scores)
    {

    }

    public override void ReportAchievement(string achievementId, float percent)
    {

    }

    /// <summary>
    /// Called when player is authenticated.
    /// </summary>
    private void OnPlayerAuthenticated()
    {
    }

    #endregion
}
