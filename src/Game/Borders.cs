/*
 * Keeps two UI bar images tinted with the current theme's obstacle color, records their world
 * heights once at startup, and lets callers show or hide both together.
 */
using Assets.Classes.Core;
using Assets.Classes.Foundation.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Classes.Game
{
    public class Borders : SingletonEntity<Borders>
    {
        public Image TopImage;
        public Image BottomImage;

        public float TopHeight;

        public float BottomHeight;

        public void Show()
        {
            TopImage.enabled = true;
            BottomImage.enabled = true;
        }

        public void Hide()
        {
            TopImage.enabled = false;
            BottomImage.enabled = false;
        }

        private void Update()
        {
            // Recolors every frame, so theme changes show up without an event subscription.
            TopImage.color = ColorTheme.Current.GetColorOfElement(ColorTheme.ColorThemeColorElement.ObstacleColor);
            BottomImage.color = ColorTheme.Current.GetColorOfElement(ColorTheme.ColorThemeColorElement.ObstacleColor);
        }

        void Start()
        {
            // Heights are measured only here, so later resizing of the images does not update
            // them.
            TopHeight = TopImage.rectTransform.GetWorldHeight();
            BottomHeight = BottomImage.rectTransform.GetWorldHeight();
            Hide();
        }
    }
}
