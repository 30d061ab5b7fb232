/*
 * Tints a UI Graphic or SpriteRenderer on the same object with one element color from the current
 * or next color theme. It finds the component in Awake, subscribes to the theme-changed message
 * there and unsubscribes on destroy, and also recolors at Start and every Update.
 */
using Assets.Classes.Core;
using Assets.Classes.Core.Events;
using UnityEngine;
using UnityEngine.UI;
namespace Assets.Classes.Game
{
    public class Chameleon : MonoBehaviour
    {
        public enum ThemeSource { Current, Next }

        public ColorTheme.ColorThemeColorElement TargetElement;
        public ThemeSource TargetSource;
        public bool PreserveAlpha;

        Graphic graphic;

        SpriteRenderer sRenderer;

       Color GetColor()
        {
            if (this.graphic != null)
            {
                return this.graphic.color;
            }
            return this.sRenderer.color;
        }

        void SetColor(Color color)
        {
            // The Graphic takes precedence; with neither component attached, nothing is set.
            if (this.graphic != null)
            {
                // With PreserveAlpha, only RGB comes from the theme and the existing alpha stays,
                // e.g. theme alpha 1 over a 0.5 image keeps 0.5.
                graphic.color = (PreserveAlpha) ? new Color(color.r, color.g, color.b, graphic.color.a) : color;
                return;
            }
           
            if(this.sRenderer != null)
            {
                sRenderer.color = (PreserveAlpha) ? new Color(color.r, color.g, color.b, sRenderer.color.a) : color;
            }
        }

        public void RefreshColor()
        {
            // Disabled components ignore theme-change messages too, since the listener stays
            // registered.
            if (!enabled)
            {
                return;
            }
            var targetTheme = (TargetSource == ThemeSource.Current) ? ColorTheme.Current : ColorThemes.Instance.NextTheme;
            var targetColor = targetTheme.GetColorOfElement(TargetElement);
            SetColor(targetColor);
        }

        void Awake()
        {
            GameMessenger.AddListener(ColorThemes.ColorThemeChangedEventName, RefreshColor);
            this.graphic = GetComponent<Graphic>();
            this.sRenderer = GetComponent<SpriteRenderer>();
        }

        void Start()
        {
            RefreshColor();
        }

        void Update()
        {
            RefreshColor();
        }

        private void OnDestroy()
        {
            GameMessenger.RemoveListener(ColorThemes.ColorThemeChangedEventName, RefreshColor);
        }

    }
}
