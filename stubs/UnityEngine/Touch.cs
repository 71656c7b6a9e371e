// Stand-in for UnityEngine.Touch (Unity engine): one touch sample.
namespace UnityEngine
{
    public struct Touch
    {
        public int fingerId { get; internal set; }
        public Vector2 position { get; internal set; }
        public Vector2 deltaPosition { get; internal set; }
        public float deltaTime { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }
}
