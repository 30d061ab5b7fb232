/*
 * Builds three overlay canvases under Interface: the main menu (themed background, title, stats,
 * diamonds, sound icon, buttons, spectrum, credits and the animated art), the settings popup with
 * its shown and hidden anchors, and a full-screen loading cover with its hide animation. The menu
 * canvas, background and stat texts are kept in statics. SoundIcon is shared with the settings
 * popup and the game over screen.
 */
using Assets.Classes.Game;
using Assets.Classes.Game.Sound.Spectrum;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
    public static partial class SceneBuilder
    {
        private static Canvas mainMenuCanvas;
        private static Image mainMenuBackground;
        private static Text mainMenuTitle;
        private static Text mainMenuBestScore;
        private static Text mainMenuGamesPlayed;

        /// <summary>
        /// The loading overlay, the main menu (stats, art, spectrum, buttons, credits) and the
        /// settings popup on its own canvas.
        /// </summary>
        private static void BuildMenuUI()
        {
            var root = Interface.transform;

            mainMenuCanvas = OverlayCanvas("MainMenuUI", root);
            var ui = mainMenuCanvas.transform;
            mainMenuBackground = Img("Menu Background", ui, 0, 0, Screen.width, Screen.height, Color.white);
            // Chameleon ties the menu background to the theme's BackgroundColor2, whereas the shop
            // background uses BackgroundColor1.
            mainMenuBackground.gameObject.AddComponent<Chameleon>().TargetElement = ColorTheme.ColorThemeColorElement.BackgroundColor2;
            mainMenuTitle = Txt("Title", ui, 0, 600, "LINE");
            mainMenuBestScore = Txt("Menu Best Score", ui, 0, 300, "");
            mainMenuGamesPlayed = Txt("Menu Games Played", ui, 0, 220, "");
            DiamondIcon("Menu Diamond Icon", ui, 380, 860);
            // The diamond icon at x 380, its count at 460 and the sound icon at -440 repeat the
            // layout on the game over and shop screens.
            Make<UIDiamonds>("Menu Diamonds", ui).Text = Txt("Menu Diamonds Count", ui, 460, 860, "", 120, 80);
            SoundIcon("Menu Sound Icon", ui, -440, 860);
            Button("Play Button", ui, 0, -100, "PLAY", 400, 160);
            Button("Settings Button", ui, -300, -500, "SETTINGS");
            Button("Leaderboard Button", ui, 0, -500, "LEADERBOARD");
            Button("Credits Button", ui, 300, -500, "CREDITS");
            // The menu spectrum uses the ForMainMenu preset and BackgroundColor1, where the
            // gameplay one uses ForGameplay and BackgroundColor2.
            Spectrum("MenuSpectrum", ui, 0, -750, SpectrumGeneratorBase.SpectrumMeshGeneratorPreset.ForMainMenu,
                ColorTheme.ColorThemeColorElement.BackgroundColor1);
            Make<CreditsCallbacks>("Credits", ui);

            var art = UIObj("Art", ui, 0, 450, 400, 200).AddComponent<MainMenuArt>();
            art.BoxImage = Img("Art Box", art.transform, -150, 0, 100, 100, Color.white);
            // The line image is a child of a 300 by 20 Mask, so the Mask clips it to that strip.
            // Mask is written out in full.
            art.LineMask = UIObj("Art Line Mask", art.transform, 50, 0, 300, 20).AddComponent<UnityEngine.UI.Mask>();
            art.LineImage = Img("Art Line", art.LineMask.transform, 0, 0, 300, 20, Color.white);
            art.ScaleTime = 0.5f;
            art.FadeTime = 0.4f;
            art.DragTime = 0.6f;
            art.DragDelay = 0.3f;
            // These are DOTween eases; OutBack overshoots slightly before settling.
            art.ScaleEase = DG.Tweening.Ease.OutBack;
            art.FadeEase = DG.Tweening.Ease.Linear;
            art.DragEase = DG.Tweening.Ease.OutQuad;

            var settingsCanvas = OverlayCanvas("SettingsUI", root);
            var settings = Make<MainMenuSettings>("Settings", settingsCanvas.transform);
            settings.UIBackground = Img("Settings Background", settingsCanvas.transform, 0, 0, Screen.width, Screen.height, new Color(0, 0, 0, 0.6f));
            // The settings controls are children of the popup, so they move with it.
            settings.UIPopup = Img("Settings Popup", settingsCanvas.transform, 0, 0, 800, 900, Color.white);
            var popup = settings.UIPopup.transform;
            Txt("Settings Title", popup, 0, 350, "SETTINGS", 700);
            Button("Sound Button", popup, 0, 180, "SOUND", 500);
            SoundIcon("Settings Sound Icon", popup, 300, 180);
            Button("Restore Purchases Button", popup, 0, 30, "RESTORE PURCHASES", 500);
            settings.UINoAdsButton = Button("Remove Ads Button", popup, 0, -120, "REMOVE ADS", 500);
            Button("Close Button", popup, 0, -300, "CLOSE", 500);
            // Both anchors are siblings of the popup, so moving the popup leaves them in place;
            // the hidden one is 1500 units below the shown one.
            settings.ShowedAnchor = Rect("Settings Showed Anchor", settingsCanvas.transform, 0, 0);
            settings.HidedAnchor = Rect("Settings Hided Anchor", settingsCanvas.transform, 0, -1500);

            var loading = OverlayCanvas("Loading", root);
            // The Raycaster is null unless OverlayCanvas added a GraphicRaycaster to the canvas.
            var loadingComponent = loading.gameObject.AddComponent<Loading>();
            loadingComponent.Raycaster = loading.GetComponent<GraphicRaycaster>();
            Img("Loading Background", loading.transform, 0, 0, Screen.width, Screen.height, Color.black);
            Txt("Loading Text", loading.transform, 0, 0, "LOADING...");
            // Hide runs 0.5 seconds and fires OnHideComplete at 0.5, its last moment.
            Anim(loading.gameObject, Clip("Hide", 0.5f, 0.5f, "OnHideComplete"));
        }

        /// <summary>
        /// A sound icon with its on and off pictures.
        /// </summary>
        private static void SoundIcon(string name, Transform parent, float x, float y)
        {
            // Both captions are made active at the same spot, 200 wide inside the 80 by 80 holder.
            var icon = UIObj(name, parent, x, y, 80, 80).AddComponent<UISoundIcon>();
            icon.OnIcon = Txt(name + " On", icon.transform, 0, 0, "SOUND ON", 200).gameObject;
            icon.OffIcon = Txt(name + " Off", icon.transform, 0, 0, "SOUND OFF", 200).gameObject;
        }
    }
}
