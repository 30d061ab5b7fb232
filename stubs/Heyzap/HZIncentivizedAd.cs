// Stand-in for the Heyzap ads SDK's incentivized (rewarded video) ad (a native ad plug-in, not served by any registry):
// a fetch fills at once; Show reports "show" at once, then "incentivized_result_complete", "hide" a second later (unscaled).
namespace Heyzap
{
    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        public const float ShowTime = HZFullScreenAd.ShowTime;

        private static readonly HZFullScreenAd ad = new HZFullScreenAd("video", "incentivized_result_complete", "hide");

        public static void SetDisplayListener(AdDisplayListener listener)
        {
            ad.Listener = (state, tag) => listener(state, tag);
        }

        public static void Fetch()
        {
            ad.Fetch();
        }

        public static bool IsAvailable()
        {
            return ad.IsAvailable();
        }

        public static void Show()
        {
            ad.Show();
        }
    }
}
