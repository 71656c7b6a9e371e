// Stand-in for UnityEngine.GameObject (Unity engine): active state, layer, components, SendMessage, Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal Transform tr;
        internal bool activeSelf0 = true;
        internal bool live;
        internal bool asset;
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
            Host.Adopt(this);
        }

        internal GameObject(string name, bool detached)
        {
            this.objectName = name;
            this.tr = new Transform();
            this.tr.go = this;
            this.components.Add(this.tr);
        }

        public Transform transform { get { return this.tr; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return this.activeSelf0; } }

        public bool activeInHierarchy
        {
            get { return this.activeSelf0 && (this.tr.parent0 == null || this.tr.parent0.go.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (this.activeSelf0 != value)
            {
                this.activeSelf0 = value;
                Host.Refresh(this);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)this.AddComponent(typeof(T));
        }

        /// <summary>
        /// Unity also adds the components named by RequireComponent; here none are added. The new
        /// component's Awake and OnEnable run at once through Host.Added if the object is live.
        /// </summary>
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            this.components.Add(c);
            Host.Added(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)this.GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in this.components)
            {
                if (!c.destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in this.components)
            {
                if (!c.destroyed && (c.GetType().Name == type || c.GetType().FullName == type))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            this.Collect(list, false, true);
            return list.ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            this.Collect(list, true, includeInactive);
            return list.ToArray();
        }

        void Collect<T>(List<T> list, bool deep, bool includeInactive)
        {
            if (!includeInactive && !this.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in this.components)
            {
                if (!c.destroyed && c is T)
                {
                    list.Add((T)(object)c);
                }
            }
            if (deep)
            {
                foreach (Transform child in this.tr.children)
                {
                    child.go.Collect(list, true, includeInactive);
                }
            }
        }

        public void SendMessage(string methodName)
        {
            this.SendMessage(methodName, Host.NoArg, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            this.SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            this.SendMessage(methodName, Host.NoArg, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            if (this.activeInHierarchy)
            {
                foreach (Component c in this.components.ToArray())
                {
                    if (c is MonoBehaviour && !c.destroyed)
                    {
                        received |= Host.Call(c, methodName, value);
                    }
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                // This is only recorded in Host.Log, whereas Unity logs it to the console as an
                // error.
                Host.Log.Add("SendMessage " + methodName + " has no receiver!");
            }
        }

        public static GameObject Find(string name)
        {
            return Host.Find(name);
        }
    }
}
