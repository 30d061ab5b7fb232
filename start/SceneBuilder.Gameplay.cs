/*
 * Builds the playable line under Managers (a header sprite with a kinematic body and collider,
 * plus a scaled line mesh), the death marker, and two canvases bound to the camera: one with
 * borders, score, digit boxes, diamonds and a spectrum, and one with the tips. Both canvases need
 * the camera that BuildManagers creates, so they must be built after it. Spectrum creates a bar
 * spectrum on a canvas and gives back its renderer; the tips keep the renderers they get, while
 * the gameplay canvas discards its own.
 */
using Assets.Classes.Game;
using Assets.Classes.Game.Sound.Spectrum;
using Assets.Classes.Game.Sound.Spectrum.Images;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
    public static partial class SceneBuilder
    {
        private static Canvas gameplayCanvas;
        private static Canvas tipsCanvas;

        /// <summary>
        /// The line (header with its collider and the "SetLine" mesh), the death marker, and the
        /// gameplay canvases in front of the camera: borders, score, diamonds and the tips.
        /// </summary>
        private static void BuildGameplay()
        {
            var root = Managers.transform;
            var player = Make<Player>("Player", root);
            // The header sits 2.5 units left of the player's origin, and the line mesh below is
            // placed further left at -5.
            var header = Obj("Header", player.transform, -2.5f, 0, 0);
            player.Header = header.transform;
            player.HeaderRenderer = header.AddComponent<SpriteRenderer>();
            player.HeaderRenderer.sprite = Spr("Header", 0.4f, 0.4f);
            // The child collider belongs to this Rigidbody2D, and because the body is kinematic,
            // physics does not move it; it moves with the player's transform.
            header.AddComponent<Rigidbody2D>().isKinematic = true;
            // The 0.3 square collider is smaller than the 0.4 header sprite.
            Make<BoxCollider2D>("Header Collider", header.transform).size = new Vector2(0.3f, 0.3f);
            var line = Make<MeshRenderer>("SetLine", player.transform, -5, 0);
            line.transform.localScale = new Vector3(5, 0.15f, 1);
            player.LineRenderer = line;

            var deathPoint = Make<DeathPoint>("DeathPoint", root);
            deathPoint.SpriteRenderer = deathPoint.gameObject.AddComponent<SpriteRenderer>();
            deathPoint.SpriteRenderer.sprite = Spr("DeathPoint", 0.8f, 0.8f);

            // `camera` is the static set in BuildManagers; if it is null at this point, the canvas
            // has no camera to bind to.
            gameplayCanvas = CameraCanvas("GameplayUI", camera);
            var ui = gameplayCanvas.transform;
            var borders = gameplayCanvas.gameObject.AddComponent<Borders>();
            // Each border is 96 high, centred at ±912, so the top border spans y 864 to 960 and
            // the bottom one mirrors it.
            borders.TopImage = Img("Top Border", ui, 0, 912, Screen.width, 96, Color.white);
            borders.BottomImage = Img("Bottom Border", ui, 0, -912, Screen.width, 96, Color.white);

            var scoreText = Txt("Score", ui, 0, 700, "0", 400, 200);
            var score = scoreText.gameObject.AddComponent<ScoreBox>();
            score.UIScoreNumber = scoreText;
            score.Color = ColorTheme.ColorThemeColorElement.BackgroundColor2;
            score.Shadow = scoreText.gameObject.AddComponent<Shadow>();
            // The score's Animator is kept because GameplayDiamonds receives it below.
            var scoreAnimator = Anim(scoreText.gameObject, Clip("Show", 0.3f), Clip("Hide", 0.3f));
            // The digit boxes sit at x 100, 0 and -100, so digit 0 is the rightmost; each faded
            // box is a separate object at the same spot as its number, not the number's parent.
            for (int i = 0; i < 3; i++)
            {
                var box = Img("Digit " + i, ui, 100 - i * 100, 560, 90, 120, new Color(1, 1, 1, 0.2f));
                var number = Txt("Digit " + i + " Number", ui, 100 - i * 100, 560, "0", 90, 120);
                // On the number, which stays active, so the box comes back when the digit does.
                var digit = number.gameObject.AddComponent<ScoreDigitBox>();
                digit.DigitIndex = i;
                digit.GOToDisableIfDigitnotExist = box.gameObject;
                digit.UINumber = number;
            }

            var diamondsObject = UIObj("Gameplay Diamonds", ui, 380, 820, 240, 80);
            // GameplayDiamonds is given the score text's Animator, not its own, which is created
            // on the next line.
            diamondsObject.AddComponent<GameplayDiamonds>().Score = scoreAnimator;
            Anim(diamondsObject, Clip("Show", 0.3f), Clip("Hide", 0.3f));
            DiamondIcon("Gameplay Diamond Icon", diamondsObject.transform, -80, 0);
            Txt("Gameplay Diamonds Count", diamondsObject.transform, 40, 0, "", 160, 80);
            Spectrum("GameplaySpectrum", ui, 0, -750, SpectrumGeneratorBase.SpectrumMeshGeneratorPreset.ForGameplay,
                ColorTheme.ColorThemeColorElement.BackgroundColor2);

            tipsCanvas = CameraCanvas("TipsUI", camera);
            ui = tipsCanvas.transform;
            var tips = tipsCanvas.gameObject.AddComponent<GameplayTips>();
            tips.UI = tipsCanvas;
            tips.BottomHideTime = 0.5f;
            tips.UIAvoid = Txt("Tip Avoid", ui, 0, -450, "AVOID THE OBSTACLES");
            tips.UIDark = Txt("Tip Hold", ui, 0, -550, "HOLD TO RISE, RELEASE TO FALL");
            tips.UIDarkOutline = Img("Tip Outline", ui, 0, -500, 900, 260, new Color(0, 0, 0, 0.3f));
            tips.UIPreview = Rect("Preview", ui, 0, 0, 200, 200);
            Txt("Preview Text", tips.UIPreview, 0, 150, "TAP TO START", 400, 80);
            // The preview starts hidden, with its "TAP TO START" caption inside it.
            tips.UIPreview.gameObject.SetActive(false);
            var firstChunk = UIObj("First Chunk Tips", ui, 0, -500, 900, 300);
            tips.FirstChunkAnimator = Anim(firstChunk, new[] { "Show", "Hide" }, Clip("Show", 1f), Clip("Hide", 0.5f));
            // The two tip spectra sit mirrored at x ±300, both tinted with the obstacle colour.
            tips.Spectrum1 = Spectrum("TipsSpectrum1", ui, -300, -700, SpectrumGeneratorBase.SpectrumMeshGeneratorPreset.ForGameplay,
                ColorTheme.ColorThemeColorElement.ObstacleColor);
            tips.Spectrum2 = Spectrum("TipsSpectrum2", ui, 300, -700, SpectrumGeneratorBase.SpectrumMeshGeneratorPreset.ForGameplay,
                ColorTheme.ColorThemeColorElement.ObstacleColor);
        }

        /// <summary>
        /// A bar spectrum of a preset, a direct child of its canvas (as the sprite rebuilder needs),
        /// tinted with a theme element; its bars come from the images pool.
        /// </summary>
        private static SpectrumImageRenderer Spectrum(string name, Transform canvas, float x, float y,
            SpectrumGeneratorBase.SpectrumMeshGeneratorPreset preset, ColorTheme.ColorThemeColorElement element)
        {
            // The holder is 400 by 150, and its one white bar, 20 by 150, is the template the
            // renderer draws from.
            var go = UIObj(name, canvas, x, y, 400, 150);
            var renderer = go.AddComponent<SpectrumImageRenderer>();
            renderer.TemplateImage = Img(name + " Bar", go.transform, 0, 0, 20, 150, Color.white);
            renderer.ImagesOffset = 4;
            renderer.CustomLenght = 12;
            renderer.CustomMultiplier = 1;
            renderer.Preset = preset;
            // The renderer's own colour stays white, and the Chameleon component added next
            // applies the theme element as the tint.
            renderer.Color = Color.white;
            go.AddComponent<CanvasSpectrumRendererChameleon>().Color = element;
            return renderer;
        }
    }
}
