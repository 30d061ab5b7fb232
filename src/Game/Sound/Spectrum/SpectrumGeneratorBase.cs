/*
 * Base for components that sample the AudioListener's output spectrum. Awake allocates three
 * zeroed arrays of SSamplesCount entries, or destroys the GameObject when SpectrumManager reports
 * no spectrum support. Subclasses call GetSpectrumData to fill the shared buffer,
 * NormalizeSpectrumData to smooth it toward the stored previous frame, and CutSpectrumData to copy
 * a prefix.
 */
using Assets.Classes.Core;
using UnityEngine;

namespace Assets.Classes.Game.Sound.Spectrum
{
    public class SpectrumGeneratorBase : MonoBehaviour
    {
        public SpectrumMeshGeneratorPreset Preset;
        public enum SpectrumMeshGeneratorPreset
        {
            ForMainMenu,
            ForGameplay
        }

        public int SChanell;
        public int SLenght;
        public float SSmoothTime = 0.3f;
        /// <summary>
        /// Buffer length for AudioListener.GetSpectrumData, which Unity requires to be a power of
        /// two from 64 to 8192.
        /// </summary>
        public int SSamplesCount = 256;
        public float XScale = 1.0f;
        public float YScale = 1.0f;
        public FFTWindow SWindow;
        protected float[] oldData;
        protected float[] dataVelocity;
        private float[] dataBuffer;

        /// <summary>
        /// Returns the same buffer on every call, so callers must copy any values they want to
        /// keep.
        /// </summary>
        protected float[] GetSpectrumData()
        {
            for (int i = 0; i < dataBuffer.Length; i++)
            {
                dataBuffer[i] = 0f;
            }
            AudioListener.GetSpectrumData(dataBuffer, SChanell, SWindow);
            return dataBuffer;
        }

        /// <summary>
        /// Smooths only the first SLenght entries, so SLenght must not exceed SSamplesCount;
        /// dataVelocity keeps each bin's SmoothDamp velocity between frames.
        /// </summary>
        protected void NormalizeSpectrumData(float[] actual, float[] old)
        {
            for (int i = 0; i < SLenght; i++)
            {
                float current = actual[i];
                float previous = old[i];
                float val = Mathf.SmoothDamp(previous, current, ref dataVelocity[i], SSmoothTime);
                actual[i] = val;
            }
        }

        /// <summary>
        /// A request longer than the input is clamped: asking for 300 values from a 256-entry array
        /// returns 256 values.
        /// </summary>
        protected float[] CutSpectrumData(float[] spectrumData, int lengthNeeded)
        {
            if (lengthNeeded > spectrumData.Length)
            {
                lengthNeeded = spectrumData.Length;
                Debug.Log("lengthNeeded > spectrumData.Length");
            }
            float[] utilizableData = new float[lengthNeeded];
            for (int i = 0; i < lengthNeeded; i++)
            {
                utilizableData[i] = spectrumData[i];
            }
            return utilizableData;
        }

        protected virtual void Awake()
        {
            if (!SpectrumManager.Instance.IsSpectrumSupported)
            {
                Destroy(gameObject);
                return;
            }
            oldData = new float[SSamplesCount];
            dataVelocity = new float[SSamplesCount];
            dataBuffer = new float[SSamplesCount];
            for (int i = 0; i < oldData.Length; i++)
            {
                oldData[i] = 0F;
            }
            for (int i = 0; i < dataVelocity.Length; i++)
            {
                dataVelocity[i] = 0F;
            }
            for (int i = 0; i < dataBuffer.Length; i++)
            {
                dataBuffer[i] = 0F;
            }
        }
    }
}
