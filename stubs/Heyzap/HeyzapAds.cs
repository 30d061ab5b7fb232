// Stand-in for the Heyzap ads SDK's HeyzapAds entry point (a native ad plug-in, not served by any registry):
// a plain ad network with fill; starting it fetches an interstitial.
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public static void Start(string publisherId, int options)
        {
            Debug.Log("Heyzap: started");
            HZInterstitialAd.Fetch();
        }

        public static void ShowDebugLogs()
        {
        }

        public static void ShowThirdPartyDebugLogs()
        {
        }

        public static void ShowMediationTestSuite()
        {
            Debug.Log("Heyzap: mediation test suite");
        }
    }
}
