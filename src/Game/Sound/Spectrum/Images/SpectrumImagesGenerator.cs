/*
 * Each frame, reads the listener spectrum through the base class, smooths it toward the previous
 * frame, saves the result as the next frame's previous data, and exposes it scaled by
 * DataMultiplier in CurrentData.
 */
using UnityEngine;

namespace Assets.Classes.Game.Sound.Spectrum.Images
{
    public class SpectrumImagesGenerator : SpectrumGeneratorBase
    {
        public float[] CurrentData { get; private set; }
        public float DataMultiplier = 10f;
        void Update()
        {
            float[] spectrumData = GetSpectrumData();

            //normalizing data
            NormalizeSpectrumData(spectrumData, oldData);
            // Copies the values instead of keeping the array, because GetSpectrumData returns the
            // same buffer every frame and clears it first.
            for (int i = 0; i < spectrumData.Length; i++)
            {
                oldData[i] = spectrumData[i];
            }

            // With the default multiplier of 10, a smoothed bin of 0.02 becomes 0.2.
            for (int i = 0; i < CurrentData.Length; i++)
            {
                if (spectrumData.Length > i)
                {
                    CurrentData[i] = spectrumData[i]*DataMultiplier;
                }
            }
        }

        protected override void Awake()
        {
            base.Awake();
            CurrentData = new float[SSamplesCount];
            for (int i = 0; i < CurrentData.Length; i++)
            {
                CurrentData[i] = 0F;
            }
        }
    }
}
