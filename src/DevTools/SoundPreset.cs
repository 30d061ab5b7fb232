/*
 * Dev picker for background music: each preset holds a clip and two color pairs. Apply plays its
 * clip on SoundManager's music source, clears the previous Current's flag, makes itself Current
 * and recolors every active preset found in the scene.
 */
using Assets.Classes.Core;
using Assets.Classes.Game.Sound;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Classes.DevTools
{
    public class SoundPreset : MonoBehaviour
    {
        public Image Background;
        public Text Text;

        public AudioClip Clip;

        public Color AppliedBackgroundColor;
        public Color AppliedTextColor;

        public Color DefaultBackgroundColor;
        public Color DefaultTextColor;

        public bool IsApplied;
        public static SoundPreset Current { get; private set; }
        public void Apply()
        {
            // Reapplying the current preset neither restarts the clip nor recolors anything.
            if (IsApplied)
            {
                return;
            }
            IsApplied = true;

            SoundManager.Instance.BackgroundMusicSource.clip = Clip;
            SoundManager.Instance.BackgroundMusicSource.Play();

            if (Current != null)
            {
                Current.IsApplied = false;
            }
            Current = this;
            IsApplied = true;
            RefreshUIStates();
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
            // FindObjectsOfType skips inactive objects, so presets on inactive objects keep their
            // old colors.
            var presets = FindObjectsOfType<SoundPreset>();
            foreach (var preset in presets)
            {
                preset.RefreshUIState();
            }
        }

        private void Initialize()
        {
            // A preset flagged in the Inspector claims Current on Awake; with several flagged,
            // whichever wakes last wins, while all of them keep the applied colors.
            if (IsApplied)
            {
                Current = this;
            }
            RefreshUIState();
        }

        private void Awake()
        {
            Initialize();
        }
    }
}
