// Stand-in for the Android native plug-in's Google Play services (GooglePlayConnection, GooglePlayManager,
// GooglePlayResult, GPLeaderBoard; not served by any registry): Connect reports the leaderboards loaded on
// the next frame; every leaderboard id names a board that keeps the scores submitted to it.
using System;
using System.Collections.Generic;
using Heyzap;
using SA.Common.Models;
using SA.Common.Pattern;
using UnityEngine;

public class GooglePlayConnection : Singleton<GooglePlayConnection>
{
    public void Connect()
    {
        Debug.Log("Google Play: connected");
        UnscaledDelay.Call(0f, Singleton<GooglePlayManager>.Instance.ReportLeaderboardsLoaded);
    }
}

public class GooglePlayManager : Singleton<GooglePlayManager>
{
    public static event Action<GooglePlayResult> ActionLeaderboardsLoaded;

    private readonly Dictionary<string, GPLeaderBoard> leaderboards = new Dictionary<string, GPLeaderBoard>();

    public GPLeaderBoard GetLeaderBoard(string leaderboardId)
    {
        GPLeaderBoard board;
        if (!leaderboards.TryGetValue(leaderboardId, out board))
        {
            board = new GPLeaderBoard(leaderboardId);
            leaderboards[leaderboardId] = board;
        }

        return board;
    }

    public void SubmitScoreById(string leaderboardId, long score)
    {
        Debug.Log("Google Play: score " + score + " submitted to " + leaderboardId);
        GetLeaderBoard(leaderboardId).Scores.Add(score);
    }

    public void ShowLeaderBoardById(string leaderboardId)
    {
        Debug.Log("Google Play: leaderboard " + leaderboardId + " shown");
    }

    internal void ReportLeaderboardsLoaded()
    {
        if (ActionLeaderboardsLoaded != null)
        {
            ActionLeaderboardsLoaded(new GooglePlayResult(true, string.Empty));
        }
    }
}

public class GooglePlayResult : Result
{
    public GooglePlayResult(bool succeeded, string message)
        : base(succeeded, message)
    {
    }
}

public class GPLeaderBoard
{
    public GPLeaderBoard(string id)
    {
        Id = id;
        Scores = new List<long>();
    }

    public string Id { get; private set; }

    /// <summary>
    /// Every score submitted to this board, in order.
    /// </summary>
    public List<long> Scores { get; private set; }
}
