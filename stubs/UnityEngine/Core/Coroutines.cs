// Stand-in for UnityEngine's coroutine types (Unity engine is not served by any registry): YieldInstruction, Coroutine,
// WaitForSeconds (scaled time), WaitForEndOfFrame.
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal int lastStepFrame;
        internal double resumeTime;
        internal bool atEndOfFrame;

        internal Coroutine()
        {
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}
