/*
 * Reports the antialiasing mode, fixed at 8x sampling, and writes a sample count straight to
 * Unity's QualitySettings.antiAliasing, which takes 0, 2, 4 or 8.
 */
namespace Assets.Classes.Game
{
    using Assets.Classes.Core;
    using Assets.Classes.Game.Sound;
    using Assets.Classes.Game.Sound.Spectrum;
    using UnityEngine;

    public class GraphicsQuality : SingletonEntity<GraphicsQuality>
    {
        public enum AntialiasingMode
        {
            Disabled,
            Sampling8x
        }
        
        public AntialiasingMode DetectAntialiasingMode()
        {
            return AntialiasingMode.Sampling8x;
        }
        
        public void SetAntialiasingLevel(int level)
        {
            QualitySettings.antiAliasing = level;
        }

        private void Awake()
        {
        }
    }
}
