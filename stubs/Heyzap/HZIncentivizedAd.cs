// Stand-in for the Heyzap ads SDK's incentivized (rewarded video) ad (a native ad plug-in, not served by any registry):
// a fetch fills at once; Show reports "show" at once, then "incentivized_result_complete" and "hide"
// a second later (unscaled).
using UnityEngine;

namespace Heyzap
{
    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        public const float ShowTime = 1f;

        private static AdDisplayListener listener;
        private static bool available;

        public static void SetDisplayListener(AdDisplayListener l)
        {
            listener = l;
        }

        public static void Fetch()
        {
            available = true;
            Report("available");
        }

        public static bool IsAvailable()
        {
            return available;
        }

        public static void Show()
        {
            if (!available)
            {
                Report("failed");
                return;
            }

            available = false;
            Debug.Log("Heyzap: video shown");
            Report("show");
            UnscaledDelay.Call(ShowTime, () =>
            {
                Debug.Log("Heyzap: video watched to the end");
                Report("incentivized_result_complete");
                Report("hide");
            });
        }

        private static void Report(string state)
        {
            if (listener != null)
            {
                listener(state, string.Empty);
            }
        }
    }
}
