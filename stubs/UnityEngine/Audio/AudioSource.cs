// Stand-in for UnityEngine's AudioSource (Unity engine is not served by any registry): nothing is heard; a playing
// source's time advances on EngineLoop.AfterUpdate by the unscaled frame time times pitch and it stops at the clip's
// end unless it loops. AudioListener.GetSpectrumData reads what the playing sources play.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;

        private bool playing;
        private bool paused;
        private double position;
        private bool destroyWhenDone;

        static AudioSource()
        {
            EngineLoop.AfterUpdate += UpdateAll;
        }

        public bool isPlaying
        {
            get { return playing; }
        }

        // Playback position in seconds.
        public float time
        {
            get { return (float)position; }
            set { position = value; }
        }

        // Resumes a paused source, else plays the clip from its start.
        public void Play()
        {
            if (clip == null)
            {
                return;
            }
            if (!paused)
            {
                position = 0;
            }
            paused = false;
            playing = true;
        }

        public void Stop()
        {
            playing = false;
            paused = false;
            position = 0;
        }

        public void Pause()
        {
            if (playing)
            {
                playing = false;
                paused = true;
            }
        }

        // Plays the clip on a new object at the point, which is destroyed when the clip ends.
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
        {
            GameObject holder = new GameObject("One shot audio");
            holder.transform.position = position;
            AudioSource source = holder.AddComponent<AudioSource>();
            source.clip = clip;
            source.volume = volume;
            source.destroyWhenDone = true;
            source.Play();
        }

        // The sources playing now (enabled, on active objects).
        internal static List<AudioSource> Playing()
        {
            List<AudioSource> list = new List<AudioSource>();
            foreach (AudioSource source in FindObjectsOfType<AudioSource>())
            {
                if (source.enabled && source.playing && source.clip != null)
                {
                    list.Add(source);
                }
            }
            return list;
        }

        private static void UpdateAll()
        {
            foreach (AudioSource source in Playing())
            {
                source.position += Time.unscaledDeltaTime * source.pitch;
                double length = source.clip.length;
                if (source.position < length)
                {
                    continue;
                }
                if (source.loop && length > 0)
                {
                    source.position %= length;
                    continue;
                }
                source.Stop();
                if (source.destroyWhenDone)
                {
                    Destroy(source.gameObject);
                }
            }
        }
    }
}
