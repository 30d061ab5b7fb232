/*
 * Checks the scene's outside services through the SceneTest helpers: buying and restoring no-ads,
 * the settings popup, mute and music levels, share, like, credits and leaderboard calls, the
 * cross-promotion pause, interstitial pacing and banner reloading after a failure. The services
 * write lines to the captured log, and most checks compare those lines or read state from
 * singletons such as Ads, NoAds, SoundManager and GameOver. BillingStore and
 * AndroidNativeUtility.InstalledPackages, cleared by the base constructor, let a test decide what
 * is owned or installed.
 */
using System.Linq;
using Assets.Classes.Game;
using Assets.Classes.Game.External;
using Assets.Classes.Game.Sound;
using Billing;
using Heyzap;
using SA.Common.Pattern;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// No ads, settings, sound, sharing and the leaderboard, the promo, interstitials and the banner.
    /// </summary>
    public class ServicesTests : SceneTest
    {
        /// <summary>
        /// Tapping remove ads shows the preloader, which is gone within 0.6 s. Since nothing was
        /// bought, no-ads stays off and the button stays.
        /// </summary>
        [Fact]
        public void NoAdsStaysUnpaidUntilOwnedThenBannerInterstitialAndButtonsGo()
        {
            Menu();
            var settings = MainMenuSettings.Instance;
            settings.OnRemoveAdsClick();
            Assert.True(NoAds.Instance.Preloader.activeSelf);
            Run(0.6f);
            Assert.False(NoAds.Instance.Preloader.activeSelf);
            Assert.False(NoAds.Instance.IsNoAdsPurchased);
            Assert.True(settings.UINoAdsButton.gameObject.activeSelf);

            // Once the store marks the product owned, restoring purchases turns no-ads on. It
            // hides both no-ads buttons and the banner, and every interstitial check refuses.
            BillingStore.MarkOwned(GameExternals.Instance.NoAdsId);
            settings.OnRestorePurchasesClick();
            Run(0.6f);
            Assert.True(NoAds.Instance.IsNoAdsPurchased);
            Assert.False(settings.UINoAdsButton.gameObject.activeSelf);
            Assert.False(GameOver.Instance.NoAdsButton.transform.parent.gameObject.activeSelf);
            Assert.Equal("Heyzap: banner hidden", Log.Last(l => l.StartsWith("Heyzap: banner")));
            // Six calls pass the fifth, where an interstitial would otherwise come.
            Assert.DoesNotContain(Enumerable.Range(0, 6), i => Ads.Instance.ShowGameOverInterstitialIfPossible());

            // Rebuilding on the same prefs file shows no-ads persists: neither the promo nor a
            // banner appears, and the button stays hidden.
            Log.Clear();
            Menu();
            Run(3f);
            Assert.DoesNotContain(Log, l => l.StartsWith("Promo") || l.StartsWith("Heyzap: banner shown"));
            Assert.False(MainMenuSettings.Instance.UINoAdsButton.gameObject.activeSelf);
        }

        /// <summary>
        /// The settings popup must slide to its shown anchor and show the background within 0.6 s.
        /// </summary>
        [Fact]
        public void SettingsPopupSlidesInAndClosesOnATapBesideIt()
        {
            Menu();
            var settings = MainMenuSettings.Instance;
            settings.Show();
            Run(0.6f);
            Assert.Equal(MainMenuSettings.MainMenuSettingsState.Showed, settings.CurrentState);
            Assert.True(settings.UIBackground.gameObject.activeSelf);
            Assert.Equal(settings.ShowedAnchor.position, settings.UIPopup.rectTransform.position);

            // A tap at 540,960 lands on the popup and keeps it shown. A tap at 540,100 lies beside
            // it, which hides it, returns it to the hidden anchor and removes the background.
            settings.OnPointerClick(new PointerEventData(null) { position = new Vector2(540, 960) });
            Run(0.4f);
            Assert.Equal(MainMenuSettings.MainMenuSettingsState.Showed, settings.CurrentState);

            settings.OnPointerClick(new PointerEventData(null) { position = new Vector2(540, 100) });
            Run(0.4f);
            Assert.Equal(MainMenuSettings.MainMenuSettingsState.Hided, settings.CurrentState);
            Assert.False(settings.UIBackground.gameObject.activeSelf);
            Assert.Equal(settings.HidedAnchor.position, settings.UIPopup.rectTransform.position);
        }

        /// <summary>
        /// The menu plays music at volume 0.5 and pitch 0.9; a run raises both to 1, and game over
        /// brings them back. Muting stops the music, stores SoundMuted as 1, shows the off icon and
        /// silences UI sound effects, and a second click undoes it.
        /// </summary>
        [Fact]
        public void MuteSwitchesMusicAndIconsAndMusicFollowsTheRun()
        {
            Menu();
            var sound = SoundManager.Instance;
            var music = sound.BackgroundMusicSource;
            Assert.True(music.isPlaying);
            Assert.Equal(0.5f, music.volume, 3);
            Assert.Equal(0.9f, music.pitch, 3);

            MainMenuSettings.Instance.OnSoundClick();
            Assert.True(sound.IsMuted);
            Assert.False(music.isPlaying);
            Assert.True(Find<Transform>("Menu Sound Icon Off").gameObject.activeSelf);
            Assert.Equal(1, PlayerPrefs.GetInt("SoundMuted"));
            sound.PlayUIInputSfx();
            Assert.False(sound.SfxSource.isPlaying);

            MainMenuSettings.Instance.OnSoundClick();
            Assert.True(music.isPlaying);
            Assert.True(Find<Transform>("Menu Sound Icon On").gameObject.activeSelf);

            MainMenu.Instance.OnPlayClick();
            RunUntil(() => Gameplay.Instance.IsEnabled, 1);
            Touch(true);
            Touch(false);
            Hover(1f);
            Assert.Equal(1f, music.volume, 3);
            Assert.Equal(1f, music.pitch, 3);

            DieAndShowGameOver();
            Assert.Equal(0.5f, music.volume, 3);
            Assert.Equal(0.9f, music.pitch, 3);
            // The game over screen has its own sound button, which mutes the same SoundManager and
            // switches its own icon.
            GameOver.Instance.OnSoundClick();
            Assert.True(sound.IsMuted);
            Assert.True(Find<Transform>("GameOver Sound Icon Off").gameObject.activeSelf);
        }

        /// <summary>
        /// Each credits callback and the menu's leaderboard button must leave its request as the
        /// last log line.
        /// </summary>
        [Fact]
        public void ShareLikeLeaderboardAndCreditsReachTheirServices()
        {
            Menu();
            var credits = Object.FindObjectOfType<CreditsCallbacks>();
            credits.DeveloperMail();
            Assert.Equal("Android: mail \"My E-mail Subject\" to contact@developer.example", Log.Last());
            credits.DeveloperTwitter();
            Assert.Equal("OpenURL: https://twitter.com/exampledeveloper", Log.Last());
            credits.PublisherYoutube();
            Assert.Equal("OpenURL: https://www.youtube.com/examplepublisher/", Log.Last());
            MainMenu.Instance.OnLeaderboardClick();
            Assert.Equal("Google Play: leaderboard YOUR_LEADERBOARD_ID shown", Log.Last());

            MainMenu.Instance.OnPlayClick();
            RunUntil(() => Gameplay.Instance.IsEnabled, 1);
            DieAndShowGameOver();
            int score = (int)Gameplay.Instance.CurrentScore;
            // After a death, the last score posted to the leaderboard equals the run's score.
            var board = Singleton<GooglePlayManager>.Instance.GetLeaderBoard("YOUR_LEADERBOARD_ID");
            Assert.Equal(score, board.Scores.Last());

            GameOver.Instance.OnShareClick();
            Run(0.6f);
            Assert.Contains(Log, l => l.StartsWith("Android: share") && l.Contains("I scored " + score + " points"));

            // Liking first opens a web page. Once the Facebook app package is listed as installed,
            // the same click opens an app link instead.
            GameOver.Instance.OnLikeClick();
            Run(0.6f);
            Assert.Equal("OpenURL: https://www.facebook.com/examplepublisher", Log.Last());
            AndroidNativeUtility.InstalledPackages.Add("com.facebook.katana");
            GameOver.Instance.OnLikeClick();
            Run(0.6f);
            Assert.Equal("OpenURL: fb://page/100000000000001", Log.Last());

            // Clearing the log first shows that the game over leaderboard button logs exactly an
            // analytics event, then the leaderboard request, in that order.
            Log.Clear();
            GameOver.Instance.OnLeaderboardClick();
            Assert.Equal(new[] { "Analytics: LeaderboardOpen {}", "Google Play: leaderboard YOUR_LEADERBOARD_ID shown" }, Log);
        }

        /// <summary>
        /// The promo appears by itself after the build, stopping time and muting. When time
        /// resumes, the mute setting stored before the build is back as it was.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void CrossPromotionPausesAndMutesWhileShown(bool mutedBefore)
        {
            PlayerPrefs.SetInt("SoundMuted", mutedBefore ? 1 : 0);
            Build();
            RunUntil(() => Time.timeScale == 0f, 1);
            Assert.True(SoundManager.Instance.IsMuted);
            Assert.False(SoundManager.Instance.BackgroundMusicSource.isPlaying);
            RunUntil(() => Time.timeScale == 1f, 1.5f);
            Assert.Equal(mutedBefore, SoundManager.Instance.IsMuted);
            Assert.Equal(mutedBefore, !SoundManager.Instance.BackgroundMusicSource.isPlaying);

            // After flipping mute, showing the promo again restores the flipped setting, not the
            // one stored at build time.
            SoundManager.Instance.SwitchMuted();
            CrossPromotion.Instance.ShowCrossPromotion();
            RunUntil(() => Time.timeScale == 0f, 1);
            RunUntil(() => Time.timeScale == 1f, 1.5f);
            Assert.Equal(!mutedBefore, SoundManager.Instance.IsMuted);
        }

        /// <summary>
        /// With no failures, the check gives true only on the 5th and 10th call.
        /// </summary>
        [Fact]
        public void InterstitialComesEveryFifthGameOverAndRightAfterAFailedAd()
        {
            Menu();
            var ads = Ads.Instance;
            var shown = Enumerable.Range(0, 10).Select(i => ads.ShowGameOverInterstitialIfPossible()).ToArray();
            Assert.Equal(new[] { false, false, false, false, true, false, false, false, false, true }, shown);

            // Two Show calls with nothing fetched, then a check that still refuses, set up the
            // failure. After Fetch, the very next check shows an ad and the one after it refuses
            // again.
            HZInterstitialAd.Show();
            HZInterstitialAd.Show();
            Assert.False(ads.ShowGameOverInterstitialIfPossible());
            HZInterstitialAd.Fetch();
            Assert.True(ads.ShowGameOverInterstitialIfPossible());
            Assert.False(ads.ShowGameOverInterstitialIfPossible());
        }

        /// <summary>
        /// With the AdsTest component disabled and the pending ShowBottomBannerIfPossible call
        /// cancelled, a banner can appear here only through CleanupGameplay. After a registered
        /// failure, calling it at 11.5 s shows nothing and keeps the fail flag. At about 12.1 s it
        /// shows the banner at the bottom and clears the flag.
        /// </summary>
        [Fact]
        public void FailedBannerIsReloadedOnlyTwelveSecondsAfterTheFailure()
        {
            Build();
            Find<AdsTest>("AdsTest").enabled = false;
            Run(0.1f);
            var ads = Ads.Instance;
            ads.CancelInvoke("ShowBottomBannerIfPossible");
            ads.IsBannerFailToLoad = true;
            GameOver.Instance.RegisterBannerLoadFail();

            Run(11.5f);
            GameOver.Instance.CleanupGameplay();
            Assert.DoesNotContain(Log, l => l.StartsWith("Heyzap: banner shown"));
            Assert.True(ads.IsBannerFailToLoad);

            Run(0.6f);
            GameOver.Instance.CleanupGameplay();
            Assert.Contains("Heyzap: banner shown at the bottom", Log);
            Assert.True(ads.IsBannerLoaded);
            Assert.False(ads.IsBannerFailToLoad);
        }
    }
}
