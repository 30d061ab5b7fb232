// Stand-in for UnityEngine's AnimationClip and AnimatorClipInfo (Unity engine is not served by any registry): a clip
// is a name, a length in seconds and animation events (a time and a method name); it animates nothing.
// The host makes one with new AnimationClip(name, length) and AddEvent(time, functionName).
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length;
        public bool isLooping;

        internal readonly List<KeyValuePair<float, string>> Events = new List<KeyValuePair<float, string>>();

        public AnimationClip(string name, float length, bool looping = false)
        {
            this.name = name;
            this.length = length;
            isLooping = looping;
        }

        // The method is called by name on every MonoBehaviour of the Animator's GameObject when the clip passes time.
        public void AddEvent(float time, string functionName)
        {
            Events.Add(new KeyValuePair<float, string>(time, functionName));
            Events.Sort((a, b) => a.Key.CompareTo(b.Key));
        }
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip;
    }
}
