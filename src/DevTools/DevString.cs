/*
 * Shows a developer overlay line made of pipe-separated parts (fps, player chunk, theme and skin,
 * score, date), each switched on by a public flag. Awake makes it visible and polls UpdateText
 * every 0.3 seconds; UpdateText compares live values with cached ones and calls Refresh, which
 * rebuilds the whole string, only when one of them differs. The date part therefore changes only
 * when some other value triggers a rebuild.
 */
using System.Text;
using Assets.Classes.Core;
using Assets.Classes.Core.States;
using Assets.Classes.Foundation.Classes;
using Assets.Classes.Game;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Classes.DevTools
{
    public class DevString : MonoBehaviour
    {
        public bool ShowFPS;
        public bool ShowCurrentChunk;
        public bool ShowCurrentTheme;
        public bool ShowDate;
        public bool ShowScore;

        public Text UIText;
        public bool IsVisible { get; private set; }
        private string lastChunk;
        private string lastTheme;
        private int lastFps;
        private int lastScore;
        /// <summary>
        /// Hiding only disables the Text; showing rebuilds the string at once so stale text is not
        /// shown.
        /// </summary>
        public void SetDevVisibility(bool visible)
        {
            IsVisible = visible;
            UIText.enabled = IsVisible;
            if (IsVisible)
            {
                Refresh();
            }
        }

        private void Refresh()
        {
            if (!IsVisible)
            {
                return;
            }
            var builder = new StringBuilder();
            if (ShowFPS)
            {
                builder.Append(FPSSupervisor.Instance.FramesPerSecond + " fps");
                builder.Append(" | ");
            }
            if (ShowCurrentChunk)
            {
                // No chunk part is added when DetectPlayerChunk finds none.
                var chunk = Gameplay.Instance.DetectPlayerChunk();
                if (chunk != null)
                {
                builder.Append(chunk.name);
                builder.Append(" | ");
                }
            }
            if (ShowCurrentTheme)
            {
                builder.Append(ColorTheme.Current.gameObject.name + ", " + ColorThemes.Instance.CurrentSkin.Name);
                builder.Append(" | ");
            }
            if (ShowScore)
            {
                builder.Append((int)Gameplay.Instance.CurrentScore);
                builder.Append(" | ");
            }
            if (ShowDate)
            {
                // The hh specifier gives a 12-hour clock with no AM/PM marker.
                builder.Append(System.DateTime.Now.ToString("dd.MM hh:mm"));
                builder.Append(" | ");
            }
            UIText.text = builder.ToString();
        }

        private void UpdateText()
        {
            if (!IsVisible)
            {
                return;
            }
            if (ShowFPS && lastFps != FPSSupervisor.Instance.FramesPerSecond)
            {
                Refresh();
                lastFps = FPSSupervisor.Instance.FramesPerSecond;
            }
            // Chunk lookups are skipped while Gameplay is disabled, so the last shown chunk stays
            // on screen.
            if (ShowCurrentChunk && Gameplay.Instance.IsEnabled)
            {
                var chunk = Gameplay.Instance.DetectPlayerChunk();
                if (chunk != null && lastChunk != chunk.name)
                {
                    lastChunk = chunk.name;
                Refresh();
                }
            }
            if (ShowCurrentTheme)
            {
                if (ColorTheme.Current.gameObject.name != lastTheme)
                {
                    lastTheme = ColorTheme.Current.gameObject.name + ", " + ColorThemes.Instance.CurrentSkin.Name;
                    Refresh();
                }
            }
            // Score changes trigger a rebuild whenever Gameplay is enabled, whether or not
            // ShowScore is set.
            if (Gameplay.Instance.IsEnabled)
            {
                if (Gameplay.Instance.CurrentScore != lastScore)
                {
                    lastScore = (int)Gameplay.Instance.CurrentScore;
                    Refresh();
                }
            }
        }
        private void Awake()
        {
            IsVisible = true;
            // The method is named by string here, so renaming UpdateText stops the polling; the
            // first call comes after 0.3 seconds.
            InvokeRepeating("UpdateText", 0.3f, 0.3f);
        }
    }
}
