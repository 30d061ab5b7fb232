/*
 * Builds the developer overlay canvas under Interface: a DevString with its text, three speed
 * preset buttons, four live readouts, two sound preset buttons and an ads test button. SpeedPreset
 * turns a button into a speed preset with horizontal and vertical speeds, and a vertical limit
 * taken from the view height. Colors supplies the same four colours to both kinds of preset
 * button.
 */
using Assets.Classes.DevTools;
using Assets.Classes.Game.External;
using Assets.Classes.Game.Sound.Spectrum;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
    public static partial class SceneBuilder
    {
        /// <summary>
        /// The developer panel along the screen's left edge: the dev string, speed presets (the
        /// "Wave" one applies at start), sound presets, the ads test button, and the speed, preset,
        /// colour mode and spectrum readouts.
        /// </summary>
        private static void BuildDevTools()
        {
            // Every dev control is parented to this canvas's transform, so hiding or removing the
            // canvas takes the whole panel with it.
            var canvas = OverlayCanvas("DevUI", Interface.transform);
            var ui = canvas.transform;
            var devString = Make<DevString>("DevString", ui);
            // The four Show flags are set on the component before its target text exists; they are
            // plain field writes, so their order against UIText does not matter.
            devString.ShowFPS = true;
            devString.ShowCurrentChunk = true;
            devString.ShowCurrentTheme = true;
            devString.ShowScore = true;
            devString.UIText = Txt("Dev String", ui, -240, -880, "", 600, 60);

            // The presets stack 60 units apart at x -470, and the last three arguments are
            // horizontal, up and down speed: Fast, for example, moves 9 horizontally and 6 up or
            // down.
            SpeedPreset("Slow", ui, -470, -600, 4, 3, 3);
            SpeedPreset("Wave", ui, -470, -660, 6, 4, 4);
            SpeedPreset("Fast", ui, -470, -720, 9, 6, 6);
            Make<UIPlayerSpeed>("UIPlayerSpeed", ui).Text = Txt("Player Speed", ui, -300, -500, "", 400, 120);
            Make<UICurrentPreset>("UICurrentPreset", ui).Text = Txt("Current Preset", ui, -300, -420, "", 400, 60);
            Make<UICurrentPlayerColorModel>("UICurrentPlayerColorModel", ui).Text = Txt("Player Color Mode", ui, -300, -380, "", 400, 60);
            Make<SpectrumDevString>("SpectrumDevString", ui).Text = Txt("Spectrum Dev String", ui, -300, -340, "", 400, 60);

            // With two passes, i = 0 gives object "TrackA" labelled "TRACK A" at y -600, and i = 1
            // gives "TrackB" at y -660, in the column at x -300 beside the speed presets.
            for (int i = 0; i < 2; i++)
            {
                var preset = Button("Track" + (char)('A' + i), ui, -300, -600 - i * 60, "TRACK " + (char)('A' + i), 100, 50)
                    .gameObject.AddComponent<SoundPreset>();
                // Background and label are read from the button that was just made; passing true
                // lets GetComponentInChildren find the Text even on an inactive child.
                preset.Background = preset.GetComponent<Image>();
                preset.Text = preset.GetComponentInChildren<Text>(true);
                preset.Clip = Silent("Track " + (char)('A' + i), 4);
                Colors(out preset.AppliedBackgroundColor, out preset.AppliedTextColor, out preset.DefaultBackgroundColor, out preset.DefaultTextColor);
            }
            // The ads test button closes the x -300 column at y -720, one 60-unit step below
            // TrackB.
            Button("AdsTest", ui, -300, -720, "ADS TEST", 100, 50).gameObject.AddComponent<AdsTest>();
        }

        /// <summary>
        /// A speed preset button; its object name is the preset's name. Speeds are units a second;
        /// the vertical limit lets the line reach the borders.
        /// </summary>
        private static void SpeedPreset(string name, Transform ui, float x, float y, float horizontal, float up, float down)
        {
            // The name is both the object name and the upper-cased label, so "Wave" becomes an
            // object "Wave" with the caption "WAVE".
            var preset = Button(name, ui, x, y, name.ToUpper(), 100, 50).gameObject.AddComponent<SpeedPreset>();
            preset.Background = preset.GetComponent<Image>();
            preset.Text = preset.GetComponentInChildren<Text>(true);
            preset.Horizontal = horizontal;
            preset.VerticalUp = up;
            preset.VerticalDown = down;
            // The camera's orthographic size is ViewHalfHeight, so twice that is the full visible
            // height in world units.
            preset.VerticalLimit = 2 * ViewHalfHeight;
            Colors(out preset.AppliedBackgroundColor, out preset.AppliedTextColor, out preset.DefaultBackgroundColor, out preset.DefaultTextColor);
        }

        /// <summary>
        /// The applied pair is the default pair inverted (black background with white text, against
        /// white with black), so a selected preset stands out from the others.
        /// </summary>
        private static void Colors(out Color appliedBackground, out Color appliedText, out Color defaultBackground, out Color defaultText)
        {
            appliedBackground = Color.black;
            appliedText = Color.white;
            defaultBackground = Color.white;
            defaultText = Color.black;
        }
    }
}
