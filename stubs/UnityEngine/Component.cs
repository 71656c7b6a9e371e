// Stand-in for UnityEngine.Component (Unity engine): a part attached to a GameObject.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return this.go; } }

        public Transform transform { get { return this.go != null ? this.go.tr : null; } }

        public T GetComponent<T>() { return this.go.GetComponent<T>(); }

        public Component GetComponent(Type type) { return this.go.GetComponent(type); }

        public Component GetComponent(string type) { return this.go.GetComponent(type); }

        public T[] GetComponentsInChildren<T>() { return this.go.GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) { return this.go.GetComponentsInChildren<T>(includeInactive); }

        public T[] GetComponents<T>() { return this.go.GetComponents<T>(); }

        public void SendMessage(string methodName) { this.go.SendMessage(methodName); }

        public void SendMessage(string methodName, object value) { this.go.SendMessage(methodName, value); }

        public void SendMessage(string methodName, object value, SendMessageOptions options) { this.go.SendMessage(methodName, value, options); }
    }
}
