/*
 * Each frame, copies the RGB of the current color theme's chosen element onto the sibling spectrum
 * renderer and keeps the renderer's own alpha, so transparency set elsewhere is preserved.
 */
using UnityEngine;

namespace Assets.Classes.Game.Sound.Spectrum
{
    public class CanvasSpectrumRendererChameleon : MonoBehaviour
    {
        public ColorTheme.ColorThemeColorElement Color;
        public SpectrumRendererBase Renderer;

        private void Update()
        {
            if (Renderer == null) return;
            var originalAlpha = Renderer.Color.a;
            var colorOfTheme = ColorTheme.Current.GetColorOfElement(Color);
            Renderer.Color = new UnityEngine.Color(colorOfTheme.r, colorOfTheme.g, colorOfTheme.b, originalAlpha);
        }

        private void Awake()
        {
            Renderer = GetComponent<SpectrumRendererBase>();
        }
    }
}
