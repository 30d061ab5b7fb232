// Stand-in for the Heyzap ads SDK's banner ad and its show options (a native ad plug-in, not served by any registry):
// showing a banner reports "loaded" at once; hiding logs.
using UnityEngine;

namespace Heyzap
{
    public static class HZBannerAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        private static AdDisplayListener listener;

        public static void SetDisplayListener(AdDisplayListener l)
        {
            listener = l;
        }

        public static void ShowWithOptions(HZBannerShowOptions options)
        {
            Debug.Log("Heyzap: banner shown at the " + options.Position);
            if (listener != null)
            {
                listener("loaded", string.Empty);
            }
        }

        public static void Hide()
        {
            Debug.Log("Heyzap: banner hidden");
        }
    }

    public class HZBannerShowOptions
    {
        public string Position;
    }
}
