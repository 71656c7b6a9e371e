// Stand-in for UnityEngine.TouchPhase (Unity engine): stage of a touch.
namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }
}
