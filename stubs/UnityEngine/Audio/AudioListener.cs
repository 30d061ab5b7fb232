// Stand-in for UnityEngine's AudioListener and FFTWindow (Unity engine is not served by any registry):
// GetSpectrumData computes the magnitude spectrum of what the playing sources play, mixed with their volumes at the
// output rate of 48000 Hz: a DFT over the last samples.Length * 2 output samples up to the playback position;
// bin k is k * 24000 / samples.Length Hz.
namespace UnityEngine
{
    public enum FFTWindow
    {
        Rectangular = 0,
        Triangle = 1,
        Hamming = 2,
        Hanning = 3,
        Blackman = 4,
        BlackmanHarris = 5
    }

    public static class AudioListener
    {
        /// <summary>
        /// Fixed in this stub, while in Unity the output rate follows the audio device, as
        /// AudioSettings.outputSampleRate reports.
        /// </summary>
        public const int OutputSampleRate = 48000;

        /// <summary>
        /// Any length of samples is accepted here and worked out with a plain DFT, while Unity
        /// requires a power of two from 64 to 8192 and logs an error otherwise.
        /// </summary>
        public static void GetSpectrumData(float[] samples, int channel, FFTWindow window)
        {
            int n = samples.Length * 2;
            double[] signal = new double[n];
            foreach (AudioSource source in AudioSource.Playing())
            {
                AudioClip clip = source.clip;
                double length = clip.length;
                for (int i = 0; i < n; i++)
                {
                    double t = source.time - (n - 1 - i) * (double)source.pitch / OutputSampleRate;
                    if (source.loop && length > 0)
                    {
                        t = ((t % length) + length) % length;
                    }
                    signal[i] += source.volume * clip.Sample(t, channel);
                }
            }
            for (int i = 0; i < n; i++)
            {
                signal[i] *= Window(window, i, n);
            }

            double[] cos = new double[n];
            double[] sin = new double[n];
            for (int i = 0; i < n; i++)
            {
                cos[i] = System.Math.Cos(2 * System.Math.PI * i / n);
                sin[i] = System.Math.Sin(2 * System.Math.PI * i / n);
            }
            for (int k = 0; k < samples.Length; k++)
            {
                double re = 0;
                double im = 0;
                for (int i = 0; i < n; i++)
                {
                    int index = (int)((long)k * i % n);
                    re += signal[i] * cos[index];
                    im -= signal[i] * sin[index];
                }
                samples[k] = (float)(System.Math.Sqrt(re * re + im * im) / n);
            }
        }

        private static double Window(FFTWindow window, int i, int n)
        {
            double x = 2 * System.Math.PI * i / (n - 1);
            switch (window)
            {
                case FFTWindow.Triangle:
                    return 1 - System.Math.Abs((i - (n - 1) / 2.0) / ((n - 1) / 2.0));
                case FFTWindow.Hamming:
                    return 0.54 - 0.46 * System.Math.Cos(x);
                case FFTWindow.Hanning:
                    return 0.5 - 0.5 * System.Math.Cos(x);
                case FFTWindow.Blackman:
                    return 0.42 - 0.5 * System.Math.Cos(x) + 0.08 * System.Math.Cos(2 * x);
                case FFTWindow.BlackmanHarris:
                    return 0.35875 - 0.48829 * System.Math.Cos(x) + 0.14128 * System.Math.Cos(2 * x) - 0.01168 * System.Math.Cos(3 * x);
                default:
                    return 1;
            }
        }
    }
}
