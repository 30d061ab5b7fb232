/*
 * Lets dev tools switch between player movement presets, where each preset is a scene object whose
 * four speed values are copied onto the Player when it is applied. Apply saves the preset's object
 * name in the game database and moves the static Current pointer and the IsApplied flag to the new
 * preset. It then recolors every preset button and refreshes the speed and current-preset readouts
 * when they exist. InitializeAllPresets has to run first, because it sets Current through the
 * preset named "Wave" before any Apply reads it.
 */
using Assets.Classes.Core;
using Assets.Classes.Game;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Classes.DevTools
{
    public class SpeedPreset : MonoBehaviour
    {
        public static SpeedPreset Current { get; private set; }

        public Image Background;
        public Text Text;

        public Color AppliedBackgroundColor;
        public Color AppliedTextColor;
        public Color DefaultBackgroundColor;
        public Color DefaultTextColor;

        public float Horizontal;
        public float VerticalUp;
        public float VerticalDown;
        public float VerticalLimit = 600;

        public bool IsApplied;

        public void Apply()
        {
            // Applying a preset that is already applied does nothing, so clicking it again writes
            // nothing to the database and refreshes no UI.
            if (IsApplied)
            {
                return;
            }

            IsApplied = true;

            RoseGame.Instance.Database.SetString("CurrentPreset", gameObject.name);

            Player.Instance.UserInputXTranslation = Horizontal;
            Player.Instance.UserInputYOffsetUp = VerticalUp;
            Player.Instance.UserInputYOffsetDown = VerticalDown;
            Player.Instance.YOffsetLimit = VerticalLimit;

            // When Initialize has already made this preset Current, this line clears this preset's
            // own flag, so the flag is set again two lines below.
            Current.IsApplied = false;
            Current = this;
            IsApplied = true;

            RefreshUIStates();

            if (UIPlayerSpeed.IsExist)
            {
                UIPlayerSpeed.Instance.Refresh();
            }

            if (UICurrentPreset.IsExist)
            {
                UICurrentPreset.Instance.Refresh();
            }
            else
            {
                Debug.Log("ASd");
            }
        }

        public void RefreshUIState()
        {
            if (IsApplied)
            {
                Background.color = AppliedBackgroundColor;
                Text.color = AppliedTextColor;
            }
            else
            {
                Background.color = DefaultBackgroundColor;
                Text.color = DefaultTextColor;
            }
        }

        public static void RefreshUIStates()
        {
            var presets = FindObjectsOfType<SpeedPreset>();
            foreach (SpeedPreset preset in presets)
            {
                preset.RefreshUIState();
            }
        }

        public static void InitializeAllPresets()
        {
            var presets = FindObjectsOfType<SpeedPreset>();
            foreach (SpeedPreset preset in presets)
            {
                preset.Initialize();
            }
        }

        void Initialize()
        {
            // Only the preset named "Wave" is applied at startup; the other presets are just
            // colored as not applied.
            if (gameObject.name == "Wave")
            {
                Current = this;
                Apply();
            }

            RefreshUIState();
        }
    }
}
