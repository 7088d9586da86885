// Stand-in for the Unity engine: Coroutine, a running IEnumerator stepped by the frame loop.
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool done;
        internal int yieldFrame;
        internal int lastRunFrame = -1;
        internal double waitUntil = -1;
        internal bool endOfFrame;
        internal int endFrame;
        internal Coroutine waitChild;
        internal WWW waitWww;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }
}
