// Stand-in for the publisher's cross-promotion plug-in TelbetorPromo (a native plug-in, not served by any registry):
// a requested promo interstitial loads and sends "InterstitielDidLoad" to the object named "CrossPromotion",
// then closes and sends "InterstitielDidClose"; a fetched square ad sends "OnLoaded" to the object named "SquareAd".
// The delays run on unscaled time, since the game freezes time while the promo is on screen.
using Heyzap;
using UnityEngine;

public static class TelbetorPromo
{
    public const float LoadTime = 0.5f;
    public const float ShowTime = 1f;

    public static void RequestTelbetorPromo()
    {
        Debug.Log("Promo: interstitial requested");
        UnscaledDelay.Call(LoadTime, () =>
        {
            Debug.Log("Promo: interstitial shown");
            Send("CrossPromotion", "InterstitielDidLoad");
            UnscaledDelay.Call(ShowTime, () =>
            {
                Debug.Log("Promo: interstitial closed");
                Send("CrossPromotion", "InterstitielDidClose");
            });
        });
    }

    public static void FetchSquareAd()
    {
        UnscaledDelay.Call(LoadTime, () => Send("SquareAd", "OnLoaded"));
    }

    public static void ShowSquareAd(double x, double y)
    {
        Debug.Log("Promo: square ad shown at " + x + ", " + y);
    }

    public static void ResetSquareAd()
    {
        Debug.Log("Promo: square ad removed");
    }

    private static void Send(string objectName, string message)
    {
        GameObject target = GameObject.Find(objectName);
        if (target != null)
        {
            target.SendMessage(message, string.Empty);
        }
    }
}
