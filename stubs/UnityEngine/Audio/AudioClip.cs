// Stand-in for UnityEngine's AudioClip (Unity engine is not served by any registry): interleaved sample data; a new
// clip is silent (all zeros) until SetData fills it. The host makes one with AudioClip.Create as in Unity.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public int samples;
        public int channels;
        public int frequency;

        internal float[] Data;

        public float length
        {
            get { return (float)samples / frequency; }
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.samples = lengthSamples;
            clip.channels = channels;
            clip.frequency = frequency;
            clip.Data = new float[lengthSamples * channels];
            return clip;
        }

        public bool SetData(float[] data, int offsetSamples)
        {
            System.Array.Copy(data, 0, Data, offsetSamples * channels, System.Math.Min(data.Length, Data.Length - offsetSamples * channels));
            return true;
        }

        public bool GetData(float[] data, int offsetSamples)
        {
            System.Array.Copy(Data, offsetSamples * channels, data, 0, System.Math.Min(data.Length, Data.Length - offsetSamples * channels));
            return true;
        }

        // The sample of a channel (a mono clip gives its one channel) at a time in seconds; silence outside the clip.
        internal float Sample(double seconds, int channel)
        {
            long frame = (long)System.Math.Floor(seconds * frequency);
            if (frame < 0 || frame >= samples)
            {
                return 0f;
            }
            return Data[frame * channels + System.Math.Min(channel, channels - 1)];
        }
    }
}
