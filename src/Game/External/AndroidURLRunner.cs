/*
 * Opens links on Android, preferring an installed app over the browser. The two-argument OpenURL
 * picks a package from the app URL's prefix. The three-argument form opens the browser URL
 * directly when the package is empty. Otherwise it stores both URLs in static fields and asks
 * AndroidNativeUtility whether the package is installed, and OnPackageCheckResult opens the app
 * URL on success or the browser URL otherwise.
 */
using System;
using SA.Common.Models;
using SA.Common.Pattern;
using UnityEngine;

namespace Assets.Classes.Game.External
{
    public static class AndroidURLRunner
    {
        private static string currentAppUrl;
        private static string currentBrowserUrl;


        public static void OpenRateAppURL()
        {
            OpenURL("market://details?id=com.example.wire",
                "http://play.google.com/store/apps/details?id=com.example.wire", "com.android.vending");
        }

        public static void OpenURL(string appUrl, string browserUrl)
        {
            if (appUrl.StartsWith("fb"))
            {
                OpenURL(appUrl, browserUrl, "com.facebook.katana");
            }
            else if (appUrl.StartsWith("twitter"))
            {
                OpenURL(appUrl, browserUrl, "com.twitter.android");
            }
            else
            {
                OpenURL(appUrl, browserUrl, string.Empty);
            }
        }

        public static void OpenURL(string appUrl, string browserUrl, string appPackage)
        {
            if (appPackage == string.Empty)
            {
                Application.OpenURL(browserUrl);
                return;
            }

            // Only one pending check is held; a second call before the result arrives overwrites
            // these URLs.
            currentAppUrl = appUrl;
            currentBrowserUrl = browserUrl;

            // Subscribes once for a single result; the handler unsubscribes itself afterwards.
            AndroidNativeUtility.OnPackageCheckResult -= OnPackageCheckResult;
            AndroidNativeUtility.OnPackageCheckResult += OnPackageCheckResult;
            AndroidNativeUtility.Instance.CheckIsPackageInstalled(appPackage);
        }

        static void OnPackageCheckResult(AN_PackageCheckResult res)
        {
            if (res.IsSucceeded)
            {
                // The stored URLs are read at result time, so they belong to the most recent
                // OpenURL call.
                Application.OpenURL(currentAppUrl);
            }
            else
            {
                Application.OpenURL(currentBrowserUrl);
            }

            // Unsubscribes after handling, so one check produces exactly one open.
            AndroidNativeUtility.OnPackageCheckResult -= OnPackageCheckResult;
        }
    }
}
