/*
 * Connects to Google Play Games and submits or shows scores for a single leaderboard id through
 * GooglePlayManager. Initialize runs once: it connects and subscribes to the leaderboards-loaded
 * event. The handler unsubscribes on its first call, then logs if the board is missing or shows a
 * native message on failure. Show and Submit do not check that Initialize ran.
 */
using Assets.Classes.Core;
using SA.Common.Pattern;
using UnityEngine;

namespace Assets.Classes.Game.External
{
    public class Leaderboard : SingletonEntity<Leaderboard>
    {
        private bool isInit;

        public void Show()
        {
            GooglePlayManager.Instance.ShowLeaderBoardById("YOUR_LEADERBOARD_ID");
        }

        public void Initialize()
        {
            // The guard keeps repeated calls from connecting again or adding a second handler.
            if (isInit)
            {
                return;
            }

            isInit = true;
            GooglePlayConnection.Instance.Connect();
            GooglePlayManager.ActionLeaderboardsLoaded += OnLeaderBoardsLoaded;
        }

        void OnLeaderBoardsLoaded(GooglePlayResult result)
        {
            string curId = "YOUR_LEADERBOARD_ID";

            // The handler is removed before the result is checked, so only the first load result
            // is handled, whether it succeeded or failed.
            GooglePlayManager.ActionLeaderboardsLoaded -= OnLeaderBoardsLoaded;
            //The result will tell us if the information loaded successfully or if an error occurred
            if (result.IsSucceeded)
            {
                if (GooglePlayManager.Instance.GetLeaderBoard(curId) == null)
                {
                    Debug.Log(curId + " not found in leader boards list");
                    return;
                }

                // myLeaderBoard is in the list of GPLeaderBoards, we can use it now
                GPLeaderBoard theLeaderboard = GooglePlayManager.Instance.GetLeaderBoard(curId);
            }
            else
            {
                // The failure is shown to the player as a native dialog with the result's message.
                AndroidMessage.Create("Leader-Boards Loaded error: ", result.Message);
            }
        }

        public void Submit(int score)
        {
            GooglePlayManager.Instance.SubmitScoreById("YOUR_LEADERBOARD_ID", score);
        }

        private void Awake()
        {
        }
    }
}
