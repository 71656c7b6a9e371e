// Stand-in for UnityEngine.Component (Unity engine): a part attached to a GameObject.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return this.go; } }

        public Transform transform { get { return this.go != null ? this.go.tr : null; } }

        public T GetComponent<T>() { return this.go.GetComponent<T>(); }

        public T[] GetComponentsInChildren<T>() { return this.go.GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) { return this.go.GetComponentsInChildren<T>(includeInactive); }
    }
}
