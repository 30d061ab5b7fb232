/*
 * Creates the game's service objects under Managers in wake order: the game root, the camera with
 * its image effects, colour themes, twenty skins, diamond icons, sound, beats, the external
 * services and, last, the effects canvas. It sets the static camera, defaultDiamondIcon and
 * soundManager, which other builders use, so it must run before them. BuildSkins makes one holder
 * per SkinNames entry and gives each four themes from Theme, which derives three colours from one
 * hue.
 */
using Assets.Classes.Core;
using Assets.Classes.Core.Effects;
using Assets.Classes.Foundation.Classes;
using Assets.Classes.Game;
using Assets.Classes.Game.ChunkInteractivity;
using Assets.Classes.Game.External;
using Assets.Classes.Game.Skins;
using Assets.Classes.Game.Sound;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

namespace Start
{
    public static partial class SceneBuilder
    {
        /// <summary>
        /// The array's length sets both the number of skins built here and the number of shop
        /// nodes, and each name is used as an object name.
        /// </summary>
        public static readonly string[] SkinNames =
        {
            "Classic", "Ocean", "Forest", "Sunset", "Candy", "Night", "Lava", "Mint", "Desert", "Arctic",
            "Neon", "Coffee", "Berry", "Steel", "Autumn", "Spring", "Royal", "Retro", "Pastel", "Secret"
        };

        /// <summary>
        /// Must stay the index of "Secret" in SkinNames; both BuildSkins and the shop's SkinNode
        /// compare against it.
        /// </summary>
        public const int SecretSkinIndex = 19;

        private static Camera camera;
        private static Sprite defaultDiamondIcon;
        private static SoundManager soundManager;

        /// <summary>
        /// The game root, the camera, themes and skins, sound, beats and the services, in the order
        /// they wake.
        /// </summary>
        private static void BuildManagers()
        {
            var root = Managers.transform;
            Make<TelbetorGame>("Game", root);

            var cameraObject = Obj("Main Camera", root, 0, 0, -10);
            // The MainCamera tag is what lets Camera.main return this camera.
            cameraObject.tag = "MainCamera";
            camera = cameraObject.AddComponent<Camera>();
            // An orthographic size is half the visible height, so the view is 2 * ViewHalfHeight
            // world units tall; the camera sits at z -10, in front of objects at z 0.
            camera.orthographicSize = ViewHalfHeight;
            cameraObject.AddComponent<VignetteAndChromaticAberration>();
            cameraObject.AddComponent<BlurOptimized>();
            cameraObject.AddComponent<GameCamera>();

            var themes = Make<ColorThemes>("ColorThemes", root);
            themes.EditorTheme = Theme("Editor", themes.transform, 0.6f);

            BuildSkins(Make<Skins>("Skins", root).transform);
            Make<SecretLevel>("SecretLevel", root);

            var icons = Make<DiamondIconManager>("DiamondIconManager", root);
            defaultDiamondIcon = Spr("Diamond", 0.03f, 0.03f);
            icons.DefaultDiamondIcon = defaultDiamondIcon;
            icons.DiamonIcons = diamondIcons;

            soundManager = Make<SoundManager>("SoundManager", root);
            soundManager.SfxSource = Make<AudioSource>("Sfx", soundManager.transform);
            soundManager.BackgroundMusicSource = Make<AudioSource>("Music", soundManager.transform);
            // Only the music source loops; the effects source plays each sound once.
            soundManager.BackgroundMusicSource.loop = true;
            soundManager.CashSound = Sfx("Cash");
            soundManager.DiamondCollectSound = Sfx("DiamondCollect");
            soundManager.ColorChangedoSound = Sfx("ColorChanged", 0.6f);
            soundManager.MainMenuWhooshSound = Sfx("Whoosh");
            soundManager.CrashSound = Sfx("Crash");
            soundManager.GachaNewSkin = Sfx("GachaNewSkin");
            soundManager.UIInput0Sound = Sfx("UIInput0");
            soundManager.UIInput1Sound = Sfx("UIInput1");
            soundManager.UIInput2Sound = Sfx("UIInput2");

            var beats = Make<GameBeats>("GameBeats", root);
            // At 120 beats per minute, a beat falls every 0.5 seconds.
            beats.BeatsPerMinute = 120;
            beats.BeatInTime = 0.05f;
            beats.BeatOutTime = 0.2f;

            // Services, each a singleton on its own object; the promo and square ad plug-ins send
            // their callbacks to the objects by these names.
            Make<Ads>("Ads", root).IntersitialInterval = 5;
            Make<Leaderboard>("Leaderboard", root);
            Make<Social>("Social", root);
            Make<Telemetry>("Telemetry", root);
            Make<GameExternals>("GameExternals", root);
            Make<ChunkBans>("ChunkBans", root);
            Make<ShareGif>("ShareGif", root);
            Make<Godmode>("Godmode", root);
            Make<MemoryOptimization>("MemoryOptimization", root);
            Make<GraphicsQuality>("GraphicsQuality", root);
            Make<AntialiasingManager>("AntialiasingManager", root);
            Make<FPSSupervisor>("FPSSupervisor", root);
            Make<CrossPromotion>("CrossPromotion", root);
            Make<SquareAd>("SquareAd", root);

            BuildEffects(root);
        }

        /// <summary>
        /// A theme of a hue: a dark and a light background and an obstacle colour opposite the hue.
        /// </summary>
        private static ColorTheme Theme(string name, Transform parent, float hue)
        {
            var theme = Make<ColorTheme>(name, parent);
            // For the editor theme's hue 0.6, both backgrounds share the hue, the second lighter
            // (value 0.9 against 0.35), and the obstacle colour gets hue 1.1; how hues past 1 are
            // treated is up to Hsv.
            theme.BackgroundColor1 = Hsv(hue, 0.55f, 0.35f);
            theme.BackgroundColor2 = Hsv(hue, 0.35f, 0.9f);
            theme.ObstacleColor = Hsv(hue + 0.5f, 0.8f, 0.8f);
            return theme;
        }

        /// <summary>
        /// Twenty skins, index = sibling order: 0 is free, 1 to 3 unlock by following, the others
        /// cost diamonds, 19 is the secret level (50 games). Each has four themes and its music.
        /// </summary>
        private static void BuildSkins(Transform skins)
        {
            for (int i = 0; i < SkinNames.Length; i++)
            {
                var holder = Make<SkinDataHolder>(SkinNames[i], skins);
                var data = new SkinData
                {
                    IsSecret = i == SecretSkinIndex,
                    UnlockType = i == 1 ? SkinData.SkinUnlockType.FollowPublisher
                        : i == 2 ? SkinData.SkinUnlockType.FollowDeveloer
                        : i == 3 ? SkinData.SkinUnlockType.FollowBen
                        : SkinData.SkinUnlockType.ByGems,
                    DiamondsNeeded = i == 0 || i == SecretSkinIndex ? 0 : i < 9 ? 25 : i < 14 ? 50 : 100,
                    Sound = new SkinSound
                    {
                        Clip = Silent(SkinNames[i] + " Music", 4),
                        UIStateType = SkinSound.SkinSoundUIStateType.PitchAndVolume,
                        UIVolume = 0.5f,
                        UIPitch = 0.9f,
                        DefaultVolume = 1,
                        SpectrumGameplayMultiplier = 1,
                        SpectrumMainMenuMultiplier = 1.5f
                    },
                    Name = SkinNames[i]
                };
                // The hue is i * 0.05 + j * 0.08: Sunset (i = 3) theme 3 (j = 2) gets 0.15 + 0.16
                // = 0.31, and the largest, Secret theme 4, gets 1.19. Each theme is a child of its
                // skin's holder, named as in "Sunset 3".
                for (int j = 0; j < 4; j++)
                {
                    data.AssignTheme(Theme(SkinNames[i] + " " + (j + 1), holder.transform, i * 0.05f + j * 0.08f), j);
                }
                // These extras are keyed by index, so reordering SkinNames would give Candy's
                // pattern and Lava's own diamond icon to other skins.
                if (i == 4)
                {
                    data.SkinPattern = Spr("Candy Pattern");
                }
                if (i == 6)
                {
                    data.DiamondIcon = Spr("Lava Diamond", 0.03f, 0.03f);
                    data.ShouldUpdateDiamondIconColor = false;
                }
                holder.Data = data;
            }
        }

        /// <summary>
        /// The effects host on a top overlay canvas: the fade and blink overlays and the shake; the
        /// no-ads preloader sits there too.
        /// </summary>
        private static void BuildEffects(Transform root)
        {
            // The effects canvas hangs under Managers rather than Interface, apart from the screen
            // canvases.
            var canvas = OverlayCanvas("Effects", root);
            canvas.gameObject.AddComponent<TelbetorGameEffects>();
            var fade = UIObj("Fade", canvas.transform, 0, 0, Screen.width, Screen.height).AddComponent<FadeEffect>();
            fade.Overlay = fade.gameObject.AddComponent<Image>();
            // Both full-screen overlays start with their Image disabled, so they cover nothing
            // until the effects turn them on.
            fade.Overlay.enabled = false;
            var blink = UIObj("Blink", canvas.transform, 0, 0, Screen.width, Screen.height).AddComponent<BlinkEffect>();
            blink.Overlay = blink.gameObject.AddComponent<Image>();
            blink.Overlay.enabled = false;
            Make<ShakeEffect>("Shake", canvas.transform);

            var noAds = Make<NoAds>("NoAds", root);
            // The preloader, a half-dark full-screen image with a wait caption, is placed on the
            // effects canvas but owned by NoAds, and it starts inactive.
            noAds.Preloader = Img("Preloader", canvas.transform, 0, 0, Screen.width, Screen.height, new Color(0, 0, 0, 0.5f)).gameObject;
            Txt("Preloader Text", noAds.Preloader.transform, 0, 0, "PLEASE WAIT...");
            noAds.Preloader.SetActive(false);
        }
    }
}
