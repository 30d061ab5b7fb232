// Stand-in for UnityEngine's Animator (Unity engine is not served by any registry): it plays one clip at a time out
// of the clips the scene gives it (AddClip; a state is the clip of that name, a trigger plays the clip registered for
// it). The clip advances on EngineLoop.AfterUpdate by Time.deltaTime while the Animator is enabled and active, fires
// each of its animation events once when its time is passed, and stops at its end unless it loops.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private List<AnimationClip> clips = new List<AnimationClip>();
        private Dictionary<string, AnimationClip> triggers = new Dictionary<string, AnimationClip>();
        private AnimationClip current;
        private double time;
        private int firedEvents;

        static Animator()
        {
            EngineLoop.AfterUpdate += UpdateAll;
        }

        // Host side: gives the Animator a state (the clip, by its name) and optionally the trigger that plays it.
        public void AddClip(AnimationClip clip, string trigger = null)
        {
            clips.Add(clip);
            if (trigger != null)
            {
                triggers[trigger] = clip;
            }
        }

        // Switches to the state from its start (or at normalizedTime); a state already playing goes on, as in Unity,
        // unless a normalizedTime is given. An unknown state logs a warning and changes nothing.
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            AnimationClip clip = clips.Find(c => c.name == stateName);
            if (clip == null)
            {
                Debug.LogWarning("Animator.GotoState: State could not be found: " + stateName);
                return;
            }
            if (clip == current && float.IsNegativeInfinity(normalizedTime))
            {
                return;
            }
            Begin(clip, float.IsNegativeInfinity(normalizedTime) ? 0 : (double)normalizedTime * clip.length);
        }

        public void SetTrigger(string name)
        {
            AnimationClip clip;
            if (triggers.TryGetValue(name, out clip))
            {
                Begin(clip, 0);
            }
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            return current == null ? new AnimatorClipInfo[0] : new[] { new AnimatorClipInfo { clip = current } };
        }

        private void Begin(AnimationClip clip, double atTime)
        {
            current = clip;
            time = atTime;
            firedEvents = 0;
            while (firedEvents < clip.Events.Count && clip.Events[firedEvents].Key < atTime)
            {
                firedEvents++;
            }
        }

        private static void UpdateAll()
        {
            foreach (Animator animator in FindObjectsOfType<Animator>())
            {
                if (animator.enabled && animator.current != null)
                {
                    animator.Advance(Time.deltaTime);
                }
            }
        }

        private void Advance(float dt)
        {
            AnimationClip clip = current;
            time += dt;
            if (!clip.isLooping && time > clip.length)
            {
                time = clip.length;
            }
            while (true)
            {
                // Events up to the time reached, in order; stop when an event's method switched the clip.
                while (current == clip && firedEvents < clip.Events.Count && clip.Events[firedEvents].Key <= time)
                {
                    string method = clip.Events[firedEvents].Value;
                    firedEvents++;
                    if (this == null || !gameObject.activeInHierarchy)
                    {
                        return;
                    }
                    gameObject.SendMessage(method, null, SendMessageOptions.DontRequireReceiver);
                }
                if (current != clip || !clip.isLooping || clip.length <= 0f || time < clip.length)
                {
                    return;
                }
                time -= clip.length;
                firedEvents = 0;
            }
        }
    }
}
