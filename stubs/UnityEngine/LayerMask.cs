// Stand-in for UnityEngine.LayerMask (Unity engine): a bit mask of layers.
namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }

        public static implicit operator LayerMask(int value) { LayerMask m; m.value = value; return m; }
    }
}
