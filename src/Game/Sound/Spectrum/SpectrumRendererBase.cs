/*
 * Holds the color that spectrum renderers draw with, which other components can overwrite each
 * frame.
 */
using UnityEngine;

namespace Assets.Classes.Game.Sound.Spectrum
{
    public class SpectrumRendererBase : MonoBehaviour
    {
        public Color Color;
    }
}
