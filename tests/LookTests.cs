/*
 * Tests for how the game looks and moves: theme changes and their colour fades, chunk and camera
 * colours, the music spectrum bars and their image pool, the menu art intro, speed and sound
 * presets with the dev string, and the moving parts of single chunk prefabs. Each test lets time
 * pass with Run, RunUntil or EngineLoop.RunFrame before reading transforms, colours or texts,
 * because the game applies these over frames.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Classes.Core.Events;
using Assets.Classes.DevTools;
using Assets.Classes.Game;
using Assets.Classes.Game.ChunkInteractivity;
using Assets.Classes.Game.Skins;
using Assets.Classes.Game.Sound;
using Assets.Classes.Game.Sound.Spectrum.Images;
using DG.Tweening;
using Start;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Themes and chunk colours, the music spectrum, the dev tools and the chunks' moving parts.
    /// </summary>
    public class LookTests : SceneTest
    {
        [Fact]
        public void MenuChangesThemeAndChunksTakeItsColours()
        {
            Menu();
            var first = ColorTheme.Current;
            // This waits for the menu to change the theme by itself. The extra 0.5 seconds lets
            // the colour fade finish; the next test shows a fade is still running at 0.2 seconds
            // and has ended by 0.5.
            RunUntil(() => ColorTheme.Current != first, 2.5f);
            Run(0.5f);
            var theme = ColorTheme.Current;
            // Chunk 1 takes BackgroundColor1 and chunk 0 takes BackgroundColor2. Inside the darker
            // chunk, the Island uses the other background colour and the Obstacle uses
            // ObstacleColor. The camera clears to BackgroundColor2.
            var dark = Gameplay.Instance.ActiveChunks[1];
            Assert.Equal(ColorTheme.ColorThemeColorElement.BackgroundColor1, dark.Color);
            Assert.Equal(theme.BackgroundColor1, dark.BackgroundPlaneRenderer.color);
            Assert.Equal(theme.BackgroundColor2, Gameplay.Instance.ActiveChunks[0].BackgroundPlaneRenderer.color);
            var parts = dark.GetComponentsInChildren<SpriteRenderer>();
            Assert.Equal(theme.BackgroundColor2, parts.First(p => p.name == "Island").color);
            Assert.Equal(theme.ObstacleColor, parts.First(p => p.name == "Obstacle").color);
            Assert.Equal(theme.BackgroundColor2, GameCamera.Instance.Camera.backgroundColor);
        }

        [Fact]
        public void ThemeIndexIsOneBasedAndColoursFadeBetweenThemes()
        {
            Build();
            Run(2f);
            var themes = ColorThemes.Instance;
            var from = themes.CurrentTheme;
            // ChangeTheme counts from 1, so this picks a theme other than the current one. If the
            // current theme sits at list index 0, ChangeTheme(2) selects CurrentThemes[1];
            // otherwise ChangeTheme(1) selects CurrentThemes[0].
            int index = themes.CurrentThemes.IndexOf(from) == 0 ? 2 : 1;
            var to = themes.CurrentThemes[index - 1];

            // CurrentTheme switches at once, but the theme's colours blend over time. At 0.2
            // seconds the blended BackgroundColor1 matches neither end, and the Darken element
            // reports the same blended value.
            themes.ChangeTheme(index);
            Assert.Same(to, themes.CurrentTheme);
            Run(0.2f);
            var mid = to.GetColorOfElement(ColorTheme.ColorThemeColorElement.BackgroundColor1);
            Assert.True(themes.IsInTranslation);
            Assert.NotEqual(from.BackgroundColor1, mid);
            Assert.NotEqual(to.BackgroundColor1, mid);
            Assert.Equal(mid, to.GetColorOfElement(ColorTheme.ColorThemeColorElement.BackgroundColor1Darken));

            Run(0.3f);
            Assert.False(themes.IsInTranslation);
            Assert.Equal(to.BackgroundColor1, to.GetColorOfElement(ColorTheme.ColorThemeColorElement.BackgroundColor1));
            themes.ChangeTheme(4);
            Run(0.2f);
            // A second ChangeTheme(4) with false, made while the fade to theme 4 is still running,
            // ends it at once with the final colour.
            themes.ChangeTheme(4, false);
            var fourth = themes.CurrentThemes[3];
            Assert.Same(fourth, themes.CurrentTheme);
            Assert.False(themes.IsInTranslation);
            Assert.Equal(fourth.BackgroundColor1, fourth.GetColorOfElement(ColorTheme.ColorThemeColorElement.BackgroundColor1));
        }

        [Fact]
        public void SpectrumBarsRiseWithAPlayingToneOnly()
        {
            Menu();
            var bars = Find<SpectrumImageRenderer>("MenuSpectrum").Images;
            // In silence, all 12 bars stay at their resting height of 0.1.
            Assert.Equal(12, bars.Count);
            Assert.All(bars, b => Assert.Equal(0.1f, b.transform.localScale.y, 3));

            var clip = SoundManager.Instance.BackgroundMusicSource.clip;
            var tone = new float[clip.samples];
            for (int i = 0; i < tone.Length; i++)
            {
                // This writes a 440 Hz sine at amplitude 0.8 into the clip, where i / frequency is
                // the sample's time in seconds. After one second of playback at least one bar must
                // rise above 0.3.
                tone[i] = 0.8f * (float)Math.Sin(2 * Math.PI * 440 * i / clip.frequency);
            }
            clip.SetData(tone, 0);
            Run(1f);
            Assert.Contains(bars, b => b.transform.localScale.y > 0.3f);

            var pool = SpectrumImagesPool.Instance;
            var taken = new List<Image>();
            // This takes two more images than MaxImagesDeactivatesPerFrame, so despawning them all
            // is more than one frame's quota.
            while (taken.Count < pool.MaxImagesDeactivatesPerFrame + 2)
            {
                taken.Add(pool.SpawnImage());
            }
            EngineLoop.RunFrame();
            pool.DespawnImages(taken);
            // The images are spawned again straight after being despawned. After 0.2 seconds all
            // of them must still be active, so deactivations still waiting in the pool must not
            // turn off images that are in use again.
            var again = taken.Select(i => pool.SpawnImage()).ToList();
            Run(0.2f);
            Assert.All(again, i => Assert.True(i.gameObject.activeSelf));
        }

        [Fact]
        public void MenuArtIntroDragsTheLineInAndEndsAtItsLayoutWhenReplayed()
        {
            Menu();
            var art = MainMenuArt.Instance;
            var mask = art.LineMask.rectTransform;
            // At 0.45 seconds the mask is partway open, between 1 and 299 of its final 300 width.
            // Playing again from there must still end at the full layout: width 300, box scale 1
            // and not playing.
            art.Play();
            Run(0.45f);
            Assert.InRange(mask.sizeDelta.x, 1f, 299f);
            art.Play();
            Run(1f);
            Assert.False(art.IsPlaying);
            Assert.Equal(300f, mask.sizeDelta.x, 3);
            Assert.Equal(1f, art.BoxImage.transform.localScale.x, 3);
        }

        [Fact]
        public void SpeedPresetsSetTheLineAndDevStringShowsTheGame()
        {
            Build();
            Run(2f);
            var player = Player.Instance;
            // The default preset is Wave, with an X translation of 6.
            Assert.Equal(6f, player.UserInputXTranslation);
            Assert.Equal("Wave", Find<Text>("Current Preset").text);

            var fast = Find<SpeedPreset>("Fast");
            fast.Apply();
            // Fast sets X translation 9, up and down offsets 6 and a Y offset limit of 16. It is
            // saved under CurrentPreset, names itself in the preset text and takes its applied
            // background colour, while Wave goes back to white.
            Assert.Equal(new[] { 9f, 6f, 6f, 16f }, new[] { player.UserInputXTranslation, player.UserInputYOffsetUp, player.UserInputYOffsetDown, player.YOffsetLimit });
            Assert.Equal("Fast", PlayerPrefs.GetString("CurrentPreset"));
            Assert.Equal("Fast", Find<Text>("Current Preset").text);
            Assert.Equal(fast.AppliedBackgroundColor, fast.Background.color);
            Assert.Equal(Color.white, Find<SpeedPreset>("Wave").Background.color);

            var track = UnityEngine.Object.FindObjectsOfType<SoundPreset>().Last();
            track.Apply();
            Assert.Same(track.Clip, SoundManager.Instance.BackgroundMusicSource.clip);
            Assert.True(SoundManager.Instance.BackgroundMusicSource.isPlaying);

            Run(0.4f);
            // The expected dev string is frame rate, an optional chunk name, the theme name with
            // the Classic skin, and a score of 0, each followed by " | ".
            Assert.Matches("^60 fps \\| (FreeSpace \\| )?" + ColorTheme.Current.name + ", Classic \\| 0 \\| $", Find<Text>("Dev String").text);
        }

        /// <summary>
        /// This gives the signed angle from one value to the other in the range -180 to 180. For
        /// example, from 10 to 350: 340 % 360 = 340, plus 540 is 880, 880 % 360 = 160, and minus
        /// 180 gives -20. Adding 540 keeps a negative C# remainder positive.
        /// </summary>
        private static float Turn(float from, float to)
        {
            return ((to - from) % 360 + 540) % 360 - 180;
        }

        [Fact]
        public void ClockShowsTheTimeMirrorFlipsAndSecretPartsFollowTheSkin()
        {
            Build();
            Run(2f);
            var now = DateTime.Now;
            var clock = UnityEngine.Object.Instantiate(SceneBuilder.ChunkPrefabs.First(c => c.name == "Clock")).GetComponentInChildren<Clock>();
            // The minute hand turns -6 degrees a minute and the hour hand -30 degrees an hour,
            // counting fractions. At 3:30, for example, the hour hand is at -105. Both must be
            // within half a degree.
            Assert.InRange(Turn(-6 * (now.Minute + now.Second / 60f), clock.MinuteHand.transform.eulerAngles.z), -0.5f, 0.5f);
            Assert.InRange(Turn(-30 * (now.Hour + now.Minute / 60f), clock.HourHand.transform.eulerAngles.z), -0.5f, 0.5f);

            var mirror = UnityEngine.Object.Instantiate(SceneBuilder.ChunkPrefabs.First(c => c.name == "Mirror")).GetComponentInChildren<MirrorInterval>();
            // The mirror is flipped after its first frame, is still flipped at 0.5 seconds and is
            // back to normal by 1.1 seconds.
            EngineLoop.RunFrame();
            Assert.True(mirror.transform.localScale.x < 0);
            Run(0.5f);
            Assert.True(mirror.transform.localScale.x < 0);
            Run(0.6f);
            Assert.True(mirror.transform.localScale.x > 0);

            var secret = SceneBuilder.ChunkPrefabs.First(c => c.name == "Secret");
            // The first copy is made under the normal skin and the second after switching to the
            // secret skin. One frame later each copy keeps only its own part: SecretLevelComponent
            // in the secret copy and DestroyIfSecretLevel in the normal one.
            var plain = UnityEngine.Object.Instantiate(secret);
            Skins.Instance.CurrentSkinIndex = SceneBuilder.SecretSkinIndex;
            var secretOne = UnityEngine.Object.Instantiate(secret);
            EngineLoop.RunFrame();
            Assert.Null(plain.GetComponentInChildren<SecretLevelComponent>());
            Assert.NotNull(plain.GetComponentInChildren<DestroyIfSecretLevel>());
            Assert.NotNull(secretOne.GetComponentInChildren<SecretLevelComponent>());
            Assert.Null(secretOne.GetComponentInChildren<DestroyIfSecretLevel>());

            // After one frame, all the dots of the group share a single colour, taken from a
            // BackgroundColor2 of the current skin's themes.
            var dots = UnityEngine.Object.Instantiate(SceneBuilder.ChunkPrefabs.First(c => c.name == "Gates")).GetComponent<ColorGroup>().Sprites;
            EngineLoop.RunFrame();
            Assert.Single(dots.Select(d => d.color).Distinct());
            Assert.Contains(dots[0].color, ColorThemes.Instance.CurrentSkin.Themes.Select(t => t.BackgroundColor2));

            var moving = UnityEngine.Object.Instantiate(SceneBuilder.ChunkPrefabs.First(c => c.name == "Tween")).GetComponentInChildren<DOTweenAnimation>().transform;
            EngineLoop.RunFrame();
            var before = moving.position;
            Run(0.5f);
            Assert.NotEqual(before, moving.position);
            // The tweened part moves until an obstacle collision is broadcast, and then it holds
            // its position.
            GameMessenger.Broadcast(Gameplay.CollisionWithObstacleEN);
            before = moving.position;
            Run(0.5f);
            Assert.Equal(before, moving.position);
            Assert.Empty(Errors);
        }
    }
}
