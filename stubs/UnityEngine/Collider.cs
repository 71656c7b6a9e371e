// Stand-in for UnityEngine.Collider (Unity engine): base of colliders (enabled flag).
namespace UnityEngine
{
    public class Collider : Behaviour
    {
    }
}
