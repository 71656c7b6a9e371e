// Stand-in for UnityEngine.BoxCollider (Unity engine): a box in the object's local space for raycasts and triggers.
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal Vector3[] Corners()
        {
            Vector3[] c = new Vector3[8];
            for (int i = 0; i < 8; i++)
            {
                Vector3 s = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
                c[i] = this.transform.TransformPoint(this.center + Vector3.Scale(this.size, s));
            }
            return c;
        }
    }
}
