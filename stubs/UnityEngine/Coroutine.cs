// Stand-in for UnityEngine.Coroutine (Unity engine): a running coroutine; Host resumes it each frame.
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;
        internal object wait;
        internal float until;
        internal int frame;
        internal bool done;

        internal Coroutine()
        {
        }
    }
}
