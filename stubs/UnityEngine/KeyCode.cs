// Stand-in for UnityEngine.KeyCode (Unity engine): keys (Escape is the Android back key).
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }
}
