// Stand-in for UnityEngine.WaitForEndOfFrame (Unity engine): a coroutine waits until the frame's end.
namespace UnityEngine
{
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}
