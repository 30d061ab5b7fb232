// Stand-in part shared by the Heyzap ads SDK's interstitial and video ads (a native ad plug-in, not served by any
// registry): a fetch fills at once; Show reports "show" at once and the ad's end states a second later (unscaled).
using System;
using UnityEngine;

namespace Heyzap
{
    internal class HZFullScreenAd
    {
        public const float ShowTime = 1f;

        private readonly string kind;
        private readonly string[] endStates;
        private bool available;

        public Action<string, string> Listener;

        public HZFullScreenAd(string kind, params string[] endStates)
        {
            this.kind = kind;
            this.endStates = endStates;
        }

        public void Fetch()
        {
            available = true;
            Report("available");
        }

        public bool IsAvailable()
        {
            return available;
        }

        public void Show()
        {
            if (!available)
            {
                Report("failed");
                return;
            }

            available = false;
            Debug.Log("Heyzap: " + kind + " shown");
            Report("show");
            UnscaledDelay.Call(ShowTime, () =>
            {
                Debug.Log("Heyzap: " + kind + " ended");
                foreach (var state in endStates)
                {
                    Report(state);
                }
            });
        }

        private void Report(string state)
        {
            if (Listener != null)
            {
                Listener(state, string.Empty);
            }
        }
    }
}
