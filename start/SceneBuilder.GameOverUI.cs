using Assets.Classes.Game;
using Assets.Classes.Game.External;
using Assets.Classes.Game.GachaSystem;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
    public static partial class SceneBuilder
    {
        /// <summary>
        /// Assigned by BuildGameOverUI and read first thing in WireGameOver; while it is still
        /// null, WireGameOver fails on its first line.
        /// </summary>
        private static Canvas gameOverCanvas;

        /// <summary>
        /// The game over screen: background, score texts, gacha, rewarded video, no-ads, the
        /// new-skin reveal, copyright and the buttons. The state, its Animator and the gacha live on
        /// the GameOver state object (see BuildStates), which is always active.
        /// </summary>
        private static void BuildGameOverUI()
        {
            gameOverCanvas = OverlayCanvas("GameOverUI", Interface.transform);
            var ui = gameOverCanvas.transform;
            // Sized from Screen.width and Screen.height as they are when the scene is built; the
            // 0.7 alpha darkens whatever lies behind the canvas.
            Img("GameOver Background", ui, 0, 0, Screen.width, Screen.height, new Color(0, 0, 0, 0.7f));
            Txt("Current Score", ui, 0, 650, "");
            Txt("Best Score", ui, 0, 560, "");
            Txt("Games Played", ui, 0, 480, "");
            DiamondIcon("GameOver Diamond Icon", ui, 380, 860);
            Make<UIDiamonds>("GameOver Diamonds", ui).Text = Txt("GameOver Diamonds Count", ui, 460, 860, "", 120, 80);
            SoundIcon("GameOver Sound Icon", ui, -440, 860);

            // The three gacha buttons share one place, (0, 250) at 600 by 160, and overlap there;
            // Gacha receives all three.
            var skinGacha = Button("Skin Gacha", ui, 0, 250, "NEW SKIN - 100", 600, 160);
            // Four strips inside the button at x -225, -75, 75 and 225 (i * 150 from -225), along
            // its lower part at y -110.
            for (int i = 0; i < 4; i++)
            {
                Img("Skin Gacha Theme " + (i + 1), skinGacha.transform, -225 + i * 150, -110, 120, 40, Color.white);
            }
            var cooldown = Button("Cooldown Gacha", ui, 0, 250, "FREE DIAMONDS IN", 600, 160);
            Txt("Cooldown Text", cooldown.transform, 0, -110, "", 300);
            Button("Diamonds Gacha", ui, 0, 250, "FREE DIAMONDS +5", 600, 160);
            Button("Rewarded Video", ui, 0, 50, "WATCH A VIDEO +10", 600, 140);
            // The NoAds button sits at the origin of a holder placed at (350, -350), and it is
            // still found by name because Child searches every descendant.
            Button("NoAds Button", UIObj("NoAds Holder", ui, 350, -350, 300, 120).transform, 0, 0, "NO ADS");

            Button("Play Again Button", ui, 0, -150, "PLAY", 400, 160);
            Button("Skins Button", ui, -350, -350, "SKINS");
            Button("Share Button", ui, 0, -350, "SHARE");
            Button("Like Button", ui, -350, -500, "LIKE");
            Button("Leaderboard Button", ui, 0, -500, "LEADERBOARD");
            Button("Copyright Button", ui, 350, -500, "(C)");

            // The reveal panel is built complete and then switched off; Child searches inactive
            // objects too, so WireGameOver can still reach its children.
            var newSkin = UIObj("New Skin", ui, 0, 0, 900, 700);
            Img("New Skin Panel", newSkin.transform, 0, 0, 900, 700, Color.white);
            Txt("New Skin Title", newSkin.transform, 0, 250, "NEW SKIN!");
            Txt("New Skin Name", newSkin.transform, 0, 120, "");
            for (int i = 0; i < 4; i++)
            {
                Img("New Skin Theme " + (i + 1), newSkin.transform, -225 + i * 150, -50, 120, 120, Color.white);
            }
            newSkin.SetActive(false);

            var copyright = Img("Copyright", ui, 0, 0, 900, 500, Color.white).gameObject;
            Txt("Copyright Text", copyright.transform, 0, 0, "MADE BY THE DEVELOPER, PUBLISHED BY THE PUBLISHER");
            copyright.SetActive(false);

            var rwFinish = Img("Rewarded Video Finish", ui, 0, 0, 900, 500, Color.white).gameObject;
            Txt("Rewarded Video Finish Text", rwFinish.transform, 0, 0, "THANKS! +10 DIAMONDS");
            rwFinish.SetActive(false);

            Make<HZTest>("HZTest", ui);
            // This depends on BuildManagers having run, since that is where the SquareAd object
            // under Managers is created; the anchor lands at (0, 250), the same place as the gacha
            // buttons.
            Managers.GetComponentInChildren<SquareAd>(true).SquareAnchor = Rect("Square Anchor", ui, 0, 250);
        }

        /// <summary>
        /// Wires the GameOver state, its Animator (clips with the sound and completion events) and
        /// the gacha to the screen built above.
        /// </summary>
        private static void WireGameOver(GameObject stateObject)
        {
            var ui = gameOverCanvas.transform;
            var gameOver = stateObject.AddComponent<GameOver>();
            gameOver.Canvas = gameOverCanvas;
            gameOver.Background = Child<Image>(ui, "GameOver Background");
            gameOver.CurrentScoreText = Child<Text>(ui, "Current Score");
            gameOver.BestScoreText = Child<Text>(ui, "Best Score");
            gameOver.GamesPlayedText = Child<Text>(ui, "Games Played");
            // These look up an Image by name and then take its GameObject, so the named object
            // must carry an Image; otherwise Child returns null and .gameObject throws.
            gameOver.RW = Child<Image>(ui, "Rewarded Video").gameObject;
            gameOver.NoAdsButton = Child<Image>(ui, "NoAds Button").gameObject;
            // Every object has a Transform, so Child<Transform> finds any named object whatever
            // else it carries.
            gameOver.NewSkinRoot = Child<Transform>(ui, "New Skin").gameObject;
            gameOver.NewSkinName = Child<Text>(gameOver.NewSkinRoot.transform, "New Skin Name");
            gameOver.NewSkinTheme1 = Child<Image>(gameOver.NewSkinRoot.transform, "New Skin Theme 1");
            gameOver.NewSkinTheme2 = Child<Image>(gameOver.NewSkinRoot.transform, "New Skin Theme 2");
            gameOver.NewSkinTheme3 = Child<Image>(gameOver.NewSkinRoot.transform, "New Skin Theme 3");
            gameOver.NewSkinTheme4 = Child<Image>(gameOver.NewSkinRoot.transform, "New Skin Theme 4");
            gameOver.HZTest = Child<HZTest>(ui, "HZTest");
            gameOver.RWCooldown = 5;

            var sounds = stateObject.AddComponent<GameoverSounds>();
            sounds.Sound1 = Sfx("GameOver Sound 1");
            sounds.Sound2 = Sfx("GameOver Sound 2");
            sounds.Sound3 = Sfx("GameOver Sound 3");
            var panels = stateObject.AddComponent<GameOverPanels>();
            panels.NewSkin = gameOver.NewSkinRoot;
            panels.Copyright = Child<Transform>(ui, "Copyright").gameObject;
            panels.RWFinish = Child<Transform>(ui, "Rewarded Video Finish").gameObject;
            // Each clip reads as a name, a length, then pairs of time and event name: ShowingFirst
            // fires PlaySound1 to PlaySound3 at 0.2, 0.5 and 0.8 and OnComplete at 1.2, its full
            // length, and Hiding and Squared carry no events.
            gameOver.Animator = Anim(stateObject,
                Clip("Hided", 0.1f, 0f, "HidePanels"),
                Clip("ShowingFirst", 1.2f, 0.2f, "PlaySound1", 0.5f, "PlaySound2", 0.8f, "PlaySound3", 1.2f, "OnComplete"),
                Clip("ShowingDefault", 0.8f, 0.1f, "PlaySound1", 0.3f, "PlaySound2", 0.5f, "PlaySound3", 0.8f, "OnComplete"),
                Clip("Hiding", 0.4f),
                Clip("Squared", 0.3f),
                Clip("NewSkinGacha", 1f, 0f, "RevealNewSkin"),
                Clip("CopyrightOpen", 0.4f, 0f, "OpenCopyright"),
                Clip("CopyrightClose", 0.4f, 0.4f, "CloseCopyright"),
                Clip("RWIdle", 0.5f, 0f, "OpenRWFinish"),
                Clip("RWBack", 0.4f, 0.4f, "CloseRWFinish"));

            var gacha = stateObject.AddComponent<Gacha>();
            gacha.SkinGacha = Child<Image>(ui, "Skin Gacha").gameObject;
            gacha.CooldownGacha = Child<Image>(ui, "Cooldown Gacha").gameObject;
            gacha.DiamondsGacha = Child<Image>(ui, "Diamonds Gacha").gameObject;
            gacha.SkinGachaTheme1 = Child<Image>(gacha.SkinGacha.transform, "Skin Gacha Theme 1");
            gacha.SkinGachaTheme2 = Child<Image>(gacha.SkinGacha.transform, "Skin Gacha Theme 2");
            gacha.SkinGachaTheme3 = Child<Image>(gacha.SkinGacha.transform, "Skin Gacha Theme 3");
            gacha.SkinGachaTheme4 = Child<Image>(gacha.SkinGacha.transform, "Skin Gacha Theme 4");
            gacha.CooldownText = Child<Text>(gacha.CooldownGacha.transform, "Cooldown Text");
            // DiamondsAmount matches the "+5" caption on the Diamonds Gacha button only because
            // both are written here; changing one leaves the other as it was.
            gacha.CooldownTime = 10;
            gacha.DiamondsAmount = 5;
        }

        /// <summary>
        /// The component on a descendant of that name.
        /// </summary>
        private static T Child<T>(Transform parent, string name) where T : Component
        {
            // GetComponentsInChildren includes the parent and inactive descendants, and the first
            // object with that exact name wins, so "Rewarded Video" never matches "Rewarded Video
            // Finish".
            foreach (var t in parent.GetComponentsInChildren<Transform>(true))
            {
                if (t.name == name)
                {
                    return t.GetComponent<T>();
                }
            }
            // Null is returned both when no object has the name and when the named object lacks a
            // T.
            return null;
        }
    }
}
