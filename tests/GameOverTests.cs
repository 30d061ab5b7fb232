/*
 * Tests for the game over screen and what it leads to: scores, play again, the rewarded video, the
 * gacha's three modes and the skin shop. Most tests go through Play and DieAndShowGameOver, then
 * act through the screens' click handlers and let time run. Diamonds, gacha time and unlocked
 * skins are preset in PlayerPrefs before Build or Play, so the game starts with them, and the
 * results are read back from TelbetorGame, Skins, PlayerPrefs and the UI texts.
 */
using System;
using System.Globalization;
using System.Linq;
using Assets.Classes.Core.Events;
using Assets.Classes.Game;
using Assets.Classes.Game.External;
using Assets.Classes.Game.GachaSystem;
using Assets.Classes.Game.Skins;
using Assets.Classes.Game.Sound;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The game over screen, play again, the rewarded video, the gacha and the skin shop.
    /// </summary>
    public class GameOverTests : SceneTest
    {
        /// <summary>
        /// After a single run the best score equals the current one. The analytics log line records
        /// both the score and the chunk of the death.
        /// </summary>
        [Fact]
        public void GameOverShowsTheScoresAndPlayAgainStartsAFreshRun()
        {
            Play();
            var theme = ColorThemes.Instance.CurrentTheme;
            DieAndShowGameOver();
            int score = (int)Gameplay.Instance.CurrentScore;
            Assert.True(GameOver.Instance.Canvas.enabled);
            Assert.Equal("Score: " + score, Find<Text>("Current Score").text);
            Assert.Equal("Best: " + score, Find<Text>("Best Score").text);
            Assert.Contains("Analytics: Gameover {score=" + score + ", chunk=FreeSpace}", Log);

            // Play again must hide the game over canvas and return to Gameplay with the Gameover
            // context. The run starts fresh: score 0, a new theme, FreeSpace as the first chunk
            // and a still header.
            GameOver.Instance.OnPlayClick();
            RunUntil(() => Gameplay.Instance.IsEnabled, 1);
            Assert.False(GameOver.Instance.Canvas.gameObject.activeSelf);
            Assert.Equal(Gameplay.GameplayTranslationSource.Gameover, Gameplay.Instance.CurrentContext);
            Assert.Equal(0f, Gameplay.Instance.CurrentScore);
            Assert.NotSame(theme, ColorThemes.Instance.CurrentTheme);
            Assert.Equal("FreeSpace", Gameplay.Instance.ActiveChunks[0].name);
            Assert.False(Player.Instance.IsHeaderMoving);
            // The header starts 2.5 units to the left of the camera. The comparison is to 3
            // decimal places.
            Assert.Equal(GameCamera.Instance.transform.position.x - 2.5f, Player.Instance.GetHeaderPosition().x, 3);

            // The header only starts to move once a touch comes in.
            Touch(true);
            Run(0.5f);
            Assert.True(Player.Instance.IsHeaderMoving);
            Assert.Empty(Errors);
        }

        [Fact]
        public void RewardedVideoFreezesAndMutesThenPaysTenDiamonds()
        {
            Play();
            DieAndShowGameOver();
            // A false result of the rewarded video event pays nothing, as the diamond count of 0
            // shows.
            GameMessenger.Broadcast(Ads.V4VCResultFetchedEventName, false);
            Assert.Equal(0, TelbetorGame.Instance.Diamonds);

            // During the video, the button is hidden, time is frozen with timeScale 0 and the
            // sound is muted. All three hold until the video ends.
            GameOver.Instance.OnRWClick();
            Assert.False(GameOver.Instance.RW.activeSelf);
            Assert.Equal(0f, Time.timeScale);
            Assert.True(SoundManager.Instance.IsMuted);

            // Once timeScale is back to 1, the reward of 10 diamonds has been paid. One more frame
            // is needed before the counter text shows it.
            RunUntil(() => Time.timeScale == 1f, 1.5f);
            Assert.Equal(10, TelbetorGame.Instance.Diamonds);
            EngineLoop.RunFrame();
            Assert.Equal("10", Find<Text>("GameOver Diamonds Count").text);
            Assert.False(SoundManager.Instance.IsMuted);
            Assert.True(GameOver.Instance.RWShowed);
            Assert.Empty(Errors);
        }

        [Fact]
        public void GachaGivesASkinThenFreeDiamondsThenCountsDown()
        {
            // With 250 diamonds, the count goes from 250 to 150 after the first click and to 50
            // after the second. Fifty is below the 100 that the theory below shows a skin gacha
            // needs, so the third click is the diamonds gacha.
            PlayerPrefs.SetInt("Diamonds", 250);
            Play();
            DieAndShowGameOver();
            var gacha = Gacha.Instance;
            int first = gacha.NewSkinIndex;
            gacha.OnClick();
            Assert.True(gacha.SkinGacha.activeSelf);
            int skin = gacha.NewSkinIndex;
            // The new skin is drawn from 3 to 18, the same range GetRandomSkinToUnlock keeps to,
            // and it differs from the index held before the click.
            Assert.InRange(skin, 3, 18);
            Assert.NotEqual(first, skin);
            Assert.Equal(150, TelbetorGame.Instance.Diamonds);

            gacha.OnClick();
            Run(0.2f);
            // The skin is unlocked, made current in both Skins and ColorThemes, and shown by name
            // in upper case.
            Assert.True(Skins.Instance.IsSkinUnlocked(skin));
            Assert.Equal(skin, Skins.Instance.CurrentSkinIndex);
            Assert.Equal(skin, ColorThemes.Instance.CurrentSkin.Index);
            Assert.True(GameOver.Instance.NewSkinRoot.activeSelf);
            Assert.Equal(Start.SceneBuilder.SkinNames[skin].ToUpper(), GameOver.Instance.NewSkinName.text);
            Assert.Equal(50, TelbetorGame.Instance.Diamonds);
            Assert.True(gacha.DiamondsGacha.activeSelf);

            // The diamonds gacha pays 5 (50 to 55) and starts the cooldown. Half a second in, the
            // countdown reads 0:09, and a click during the cooldown pays nothing. The start time
            // is saved under GachaTime.
            gacha.OnClick();
            Assert.Equal(55, TelbetorGame.Instance.Diamonds);
            Assert.True(gacha.CooldownGacha.activeSelf);
            Assert.False(gacha.DiamondsGacha.activeSelf);
            Run(0.5f);
            Assert.Equal("0:09", gacha.CooldownText.text);
            gacha.OnClick();
            Assert.Equal(55, TelbetorGame.Instance.Diamonds);
            Assert.True(PlayerPrefs.HasKey("GachaTime"));
            Assert.Empty(Errors);
        }

        [Fact]
        public void SkinShopBuysFollowsUnlockOnReturnKeepsTheSecretAndSelects()
        {
            // The 30 diamonds cover the 25 that skin 5 costs, which leaves 5.
            PlayerPrefs.SetInt("Diamonds", 30);
            Play();
            DieAndShowGameOver();
            GameOver.Instance.OnSkinsClick();
            RunUntil(() => SkinShop.Instance.IsEnabled, 1);
            var nodes = SkinShop.Instance.Nodes;
            // The secret skin counter reads 1/50 after one game.
            Assert.Equal("1/50", Find<Text>("Secret Skin Games Text").text);

            // A false rewarded video result must not change the diamonds before the purchase.
            GameMessenger.Broadcast(Ads.V4VCResultFetchedEventName, false);
            Assert.Equal(30, TelbetorGame.Instance.Diamonds);
            nodes[5].OnClick();
            Assert.Equal(5, TelbetorGame.Instance.Diamonds);
            // The shop's diamond text updates one frame after the purchase.
            EngineLoop.RunFrame();
            Assert.Equal("5", Find<Text>("Shop Diamonds Count").text);
            Assert.True(nodes[5].UnlockedRoot.activeSelf);
            Assert.False(nodes[5].LockedWithPriceRoot.activeSelf);

            // Skin 1 opens a web page and stays locked until the app loses focus and gets it back.
            nodes[1].OnClick();
            Assert.Contains("OpenURL: https://www.facebook.com/examplepublisher", Log);
            Assert.False(Skins.Instance.IsSkinUnlocked(1));
            UnityEngine.EngineLoop.SetFocus(false);
            UnityEngine.EngineLoop.SetFocus(true);
            Assert.True(Skins.Instance.IsSkinUnlocked(1));
            Assert.True(nodes[1].UnlockedRoot.activeSelf);

            // Skin 19 is the secret skin: clicking it neither unlocks it nor leaves the shop, it
            // only shows its special locked view.
            nodes[19].OnClick();
            Assert.False(Skins.Instance.IsSkinUnlocked(19));
            Assert.True(nodes[19].SecrentSkinLockedSpecialRoot.activeSelf);
            Assert.True(SkinShop.Instance.IsEnabled);

            // Clicking a skin that is already owned selects it, switches the music to that skin's
            // track and goes on to Gameplay with the Skins context.
            nodes[5].OnClick();
            Assert.Equal(5, Skins.Instance.CurrentSkinIndex);
            Assert.Equal(5, ColorThemes.Instance.CurrentSkin.Index);
            Assert.Equal("Night Music", SoundManager.Instance.BackgroundMusicSource.clip.name);
            RunUntil(() => Gameplay.Instance.IsEnabled, 1);
            Assert.Equal(Gameplay.GameplayTranslationSource.Skins, Gameplay.Instance.CurrentContext);
            Assert.Empty(Errors);
        }

        /// <summary>
        /// Show is called nine more times after the first game over. The rewarded video button is
        /// active only on the 4th and the 10th, at indexes 3 and 9.
        /// </summary>
        [Fact]
        public void RewardedVideoButtonComesOnTheFourthGameOverThenAfterSixMore()
        {
            Play();
            DieAndShowGameOver();
            var shown = new bool[10];
            shown[0] = GameOver.Instance.RW.activeSelf;
            for (int i = 1; i < shown.Length; i++)
            {
                GameOver.Instance.Show();
                shown[i] = GameOver.Instance.RW.activeSelf;
            }
            Assert.Equal(new[] { false, false, false, true, false, false, false, false, false, true }, shown);
        }

        /// <summary>
        /// The mode follows these rules: 100 diamonds with a locked skin gives Skin, 99 gives
        /// Diamonds, and 100 with skins 3 to 18 all unlocked also gives Diamonds. With no diamonds,
        /// a use 5 seconds ago is still in Cooldown, while one 12 seconds ago is over and gives
        /// Diamonds.
        /// </summary>
        [Theory]
        [InlineData(100, -1, false, Gacha.GachaType.Skin)]
        [InlineData(99, -1, false, Gacha.GachaType.Diamonds)]
        [InlineData(100, -1, true, Gacha.GachaType.Diamonds)]
        [InlineData(0, 5, false, Gacha.GachaType.Cooldown)]
        [InlineData(0, 12, false, Gacha.GachaType.Diamonds)]
        public void GachaModeFollowsDiamondsLockedSkinsAndCooldown(int diamonds, int usedSecondsAgo, bool gemSkinsUnlocked, Gacha.GachaType expected)
        {
            PlayerPrefs.SetInt("Diamonds", diamonds);
            if (usedSecondsAgo >= 0)
            {
                // The time is written as DateTime.Now in the invariant culture, shifted back by
                // usedSecondsAgo.
                PlayerPrefs.SetString("GachaTime", DateTime.Now.AddSeconds(-usedSecondsAgo).ToString(CultureInfo.InvariantCulture));
            }
            // The gemSkinsUnlocked flag is part of the loop condition, so when it is false no skin
            // keys are written.
            for (int i = 3; gemSkinsUnlocked && i < 19; i++)
            {
                PlayerPrefs.SetInt(Skins.GetSkinUnlockedKey(i), 1);
            }
            Build();
            Assert.Equal(expected, Gacha.Instance.GetCurrentGachaType());
        }

        /// <summary>
        /// Skin 5 needs 25 diamonds: with 24 nothing is bought or spent, and with 25 it is bought
        /// and leaves 0. Skin 1 is reported as bought with 0 diamonds and spends nothing.
        /// </summary>
        [Theory]
        [InlineData(5, 24, false, 24)]
        [InlineData(5, 25, true, 0)]
        [InlineData(1, 0, true, 0)]
        public void SkinIsBoughtOnlyWithEnoughDiamonds(int index, int diamonds, bool bought, int left)
        {
            PlayerPrefs.SetInt("Diamonds", diamonds);
            Build();
            Assert.Equal(bought, Skins.Instance.TryBuySkin(Skins.Instance.GetSkinWithIndex(index)));
            Assert.Equal(bought, Skins.Instance.IsSkinUnlocked(index));
            Assert.Equal(left, TelbetorGame.Instance.Diamonds);
        }

        [Fact]
        public void RandomSkinToUnlockIsALockedNonSecretSkinAboveTwo()
        {
            Build();
            // Sixty draws must all fall in 3 to 18, and more than five different values show the
            // draw is not fixed.
            var picks = Enumerable.Range(0, 60).Select(i => Skins.Instance.GetRandomSkinToUnlock()).ToList();
            Assert.All(picks, p => Assert.InRange(p, 3, 18));
            Assert.True(picks.Distinct().Count() > 5);

            for (int i = 3; i < 19; i++)
            {
                Skins.Instance.UnlockSkin(i);
            }
            // Even with skins 3 to 18 unlocked, HasLockedSkins stays true because skins outside
            // that range are still locked. GetRandomSkinToUnlock then has nothing to offer and
            // returns -1.
            Assert.True(Skins.Instance.HasLockedSkins);
            Assert.Equal(-1, Skins.Instance.GetRandomSkinToUnlock());
        }
    }
}
