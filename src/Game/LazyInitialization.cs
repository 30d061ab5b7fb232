/*
 * Starts ads and then the leaderboard, but only on the first call. The flag is set before those
 * calls, so a call that fails is never retried.
 */
using UnityEngine;
using Assets.Classes.Core;
using Assets.Classes.Game.External;

namespace Assets.Classes.Game
{
    public static class LazyInitialization
    {
        public static bool IsInitialized { get; private set; }

        public static void Initialize()
        {
            if (IsInitialized)
                return;

            IsInitialized = true;
            Ads.Instance.InitializeAds();
            Leaderboard.Instance.Initialize();
        }
    }
}
