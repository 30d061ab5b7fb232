/*
 * Wraps the Heyzap SDK for banner, interstitial and rewarded video ads behind a singleton. Awake
 * subscribes to the NoAdsPurchased message so a purchase hides the banner. InitializeAds starts
 * the SDK, installs listeners for the three ad types and tries the bottom banner 3 s later. The
 * listeners feed shared state back: banner load flags, the rewarded fetching flag and the
 * game-over counter that paces interstitials. Rewarded results go out as V4VCResultFetched with a
 * bool, and ad removal is read from the game database.
 */
using System;
using Assets.Classes.Core;
using Assets.Classes.Core.Events;
using Assets.Classes.Core.States;
using Heyzap;
using UnityEngine;


namespace Assets.Classes.Game.External
{
    public class Ads : SingletonEntity<Ads>
    {
        private void Awake()
        {
            InitializeNoAdsPurchaseCallbacks();
        }

        public void InitializeAds()
        {
            HeyzapAds.ShowThirdPartyDebugLogs();
            HeyzapAds.ShowDebugLogs();
            HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", 0);
            // Invoke looks the method up by this string, so renaming ShowBottomBannerIfPossible
            // leaves the delayed call pointing at nothing.
            Invoke("ShowBottomBannerIfPossible", 3f);

            HZIncentivizedAd.AdDisplayListener incentivizedListener = (adState, adTag) =>
            {
                // Only a complete result reports true, so an unfinished video grants no reward.
                if (adState.Equals("incentivized_result_complete"))
                {
                    OnV4VCResult(true, string.Empty, 1);
                }

                if (adState.Equals("incentivized_result_incomplete"))
                {
                    OnV4VCResult(false, string.Empty, 1);
                }

                // Clears the fetching flag once a fetch resolves either way, so that
                // FetchV4VCIfNeeded can fetch again.
                if (adState.Equals("available") || adState.Equals("fetch_failed"))
                {
                    isV4VCFetching = false;
                }
            };
            HZIncentivizedAd.SetDisplayListener(incentivizedListener);

            HZBannerAd.AdDisplayListener bannerListener = (adState, adTag) =>
            {
                // A banner that finishes loading after ads were removed is hidden at once, so it
                // does not stay on screen.
                if (adState == "loaded")
                {
                    IsBannerFailToLoad = false;
                    IsBannerLoaded = true;

                    if (IsAdsRemoved)
                    {
                        HZBannerAd.Hide();
                    }
                }

                // An error counts as a load failure only if no banner has loaded yet.
                // AttemptBannerReload relies on this flag to retry.
                if (adState == "error" && !IsBannerLoaded)
                {
                    IsBannerFailToLoad = true;
                    GameOver.Instance.RegisterBannerLoadFail();
                }
            };
            HZBannerAd.SetDisplayListener(bannerListener);

            HZInterstitialAd.AdDisplayListener interstitialListener = (adState, adTag) =>
            {
                if (adState.Equals("hide"))
                {
                    GameOver.Instance.OnInterstitialHided();
                }

                if (adState.Equals("fetch_failed"))
                {
                    // Pushing the counter to 99 makes the next game over try again. With an
                    // interval of 5, the increment gives 100, which is at least 5.
                    gameOversSinceInterstitial = 99;
                }

                if (adState.Equals("failed"))
                {
                    gameOversSinceInterstitial = 99;
                }
            };
            HZInterstitialAd.SetDisplayListener(interstitialListener);
        }

        /// <summary>
        /// Evaluated on every read: the key's presence alone means ads are removed, whatever value
        /// it holds.
        /// </summary>
        public bool IsAdsRemoved => RoseGame.Instance.Database.ContainsKey(NoAds.DatabaseKey);

        public void ShowTest()
        {
            Debug.Log("IShowTest");
            HeyzapAds.ShowMediationTestSuite();
        }
        
        public void PurchaseNoAds()
        {
            NoAds.Instance.Purchase();
        }

        private void InitializeNoAdsPurchaseCallbacks()
        {
            // Registered on wake, before InitializeAds, so a purchase made at any point hides the
            // banner.
            GameMessenger.AddListener(NoAdsPurchasedEventName, HideBottomBanner);
        }

        public void StartExpensiveWork()
        {
        }

        public void PauseExpensiveWork()
        {
        }

        public void ShowPreloader()
        {
            NoAds.Instance.ShowPreloader();
        }

        public void HidePreloader()
        {
            NoAds.Instance.HidePreloader();
        }

        public const string NoAdsPurchasedEventName = "NoAdsPurchased";

        public const string V4VCResultFetchedEventName = "V4VCResultFetched";

        void OnV4VCResult(bool showed, string n, int amount)
        {
            // Only the showed flag is broadcast; the name and amount are dropped.
            GameMessenger.Broadcast(V4VCResultFetchedEventName, showed);
        }

        public bool CanShowV4VC => HZIncentivizedAd.IsAvailable();

        public bool ShowV4VCIfPossible()
        {
            if (HZIncentivizedAd.IsAvailable())
            {
                // Watching a rewarded video resets the interstitial counter, so a full interval
                // must pass before the next interstitial.
                gameOversSinceInterstitial = 0;
                HZIncentivizedAd.Show();
                FetchV4VCIfNeeded();
                return true;
            }

            return false;
        }
        

        public void FetchV4VCIfNeeded()
        {
            // The flag prevents a second fetch while one is pending; the incentivized listener
            // clears it on "available" or "fetch_failed".
            if (isV4VCFetching == false && !HZIncentivizedAd.IsAvailable())
            {
                isV4VCFetching = true;
                HZIncentivizedAd.Fetch();
            }
        }

        private int gameOversSinceInterstitial;

        private bool isV4VCFetching;
        private bool isInterstitialFetching;
        /// <summary>
        /// The number of game overs per interstitial. With 5, the counter reaches 5 on the fifth
        /// game over and the ad is shown there.
        /// </summary>
        public int IntersitialInterval = 5;

        public bool IsBannerLoaded { get; private set; }
        public bool IsBannerFailToLoad { get; set; }

        public void AttemptBannerReload()
        {
            // Retries only after a recorded failure with no banner loaded, and clears the flag
            // first so a new error can set it again.
            if (IsBannerLoaded == false && IsBannerFailToLoad)
            {
                IsBannerFailToLoad = false;
                ShowBottomBannerIfPossible();
            }
        }


        public bool ShowBottomBannerIfPossible()
        {
            // Returns true only when a show request was sent; it does nothing once a banner has
            // loaded or ads are removed.
            if (!IsAdsRemoved && !IsBannerLoaded)
            {
                HZBannerShowOptions options = new HZBannerShowOptions();
                options.Position = "bottom";
                HZBannerAd.ShowWithOptions(options);
                return true;
            }

            return false;
        }


        public bool ShowGameOverInterstitialIfPossible()
        {
            if (IsAdsRemoved)
            {
                return false;
            }
            // The counter advances only while ads are active.
            gameOversSinceInterstitial++;

            if (gameOversSinceInterstitial >= IntersitialInterval)
            {
                // When no interstitial is ready on a device, the counter is kept rather than
                // reset. For example, at 5 with nothing ready, the sixth game over tries again.
                // The editor skips this check and calls Show anyway.
                if (!HZInterstitialAd.IsAvailable() && !Application.isEditor)
                {
                    return false;
                }

                gameOversSinceInterstitial = 0;
                HZInterstitialAd.Show();
                // The next interstitial is requested right after the current one is shown.
                HZInterstitialAd.Fetch();
                isInterstitialFetching = false;
                Debug.Log("INtersist");
                return true;
            }
            return false;
        }

        public bool ShowPauseInterstitialIfPossible()
        {
            return false;
        }

        public void HideBottomBanner()
        {
            HZBannerAd.Hide();
        }
    }
}
