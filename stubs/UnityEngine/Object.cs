// Stand-in for UnityEngine.Object (Unity engine): name, Instantiate (deep copy), Destroy, null-equality of destroyed objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal string objectName = "";

        public string name
        {
            get
            {
                Component c = this as Component;
                return c != null && c.go != null ? c.go.objectName : this.objectName;
            }
            set
            {
                Component c = this as Component;
                if (c != null && c.go != null)
                {
                    c.go.objectName = value;
                }
                else
                {
                    this.objectName = value;
                }
            }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = (object)a == null || a.destroyed;
            bool bn = (object)b == null || b.destroyed;
            if (an || bn)
            {
                return an && bn;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && this.destroyed); }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return this.name + " (" + this.GetType().FullName + ")"; }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static Object Instantiate(Object original)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject go = original as GameObject;
            Component comp = original as Component;
            if (go == null && comp == null)
            {
                return CloneAsset(original);
            }
            GameObject src = go ?? comp.go;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(src, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                Component c = pair.Key as Component;
                if (c != null)
                {
                    CopyFields(c, pair.Value, map);
                }
            }
            copy.tr.position = src.tr.position;
            copy.tr.rotation = src.tr.rotation;
            copy.objectName = src.objectName + "(Clone)";
            Host.Adopt(copy);
            return go != null ? copy : map[comp];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(src.objectName, true);
            g.activeSelf0 = src.activeSelf0;
            g.layer = src.layer;
            g.tr.localRotation = src.tr.localRotation;
            g.tr.localPosition = src.tr.localPosition;
            g.tr.localScale = src.tr.localScale;
            map[src] = g;
            map[src.tr] = g.tr;
            foreach (Component c in src.components)
            {
                if (!(c is Transform) && !c.destroyed)
                {
                    Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                    n.go = g;
                    g.components.Add(n);
                    map[c] = n;
                    Behaviour b = c as Behaviour;
                    if (b != null)
                    {
                        ((Behaviour)n).enabled0 = b.enabled0;
                    }
                }
            }
            foreach (Transform child in src.tr.children)
            {
                if (!child.go.destroyed)
                {
                    CloneTree(child.go, map).tr.SetParentRaw(g.tr);
                }
            }
            return g;
        }

        static Object CloneAsset(Object original)
        {
            Object n = (Object)Activator.CreateInstance(original.GetType(), true);
            CopyFields(original, n, new Dictionary<Object, Object>());
            n.objectName = original.objectName + "(Clone)";
            return n;
        }

        static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(Transform); t = t.BaseType)
            {
                bool own = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        continue;
                    }
                    if (own || f.IsPublic || IsSerializeField(f))
                    {
                        object v;
                        if (TryClone(f.GetValue(src), map, own, out v))
                        {
                            f.SetValue(dst, v);
                        }
                    }
                }
            }
        }

        static bool IsSerializeField(FieldInfo f)
        {
            return f.IsDefined(typeof(SerializeField), true);
        }

        static bool TryClone(object v, Dictionary<Object, Object> map, bool shallowOk, out object result)
        {
            result = v;
            if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum)
            {
                return true;
            }
            Object o = v as Object;
            if (o != null)
            {
                Object m;
                if (map.TryGetValue(o, out m))
                {
                    result = m;
                }
                return true;
            }
            Type t = v.GetType();
            Array arr = v as Array;
            if (arr != null)
            {
                Array a = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++)
                {
                    object e;
                    if (TryClone(arr.GetValue(i), map, shallowOk, out e))
                    {
                        a.SetValue(e, i);
                    }
                }
                result = a;
                return true;
            }
            // Lists of lists are copied here too, though Unity's serializer skips nested
            // collections.
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)v)
                {
                    object e;
                    list.Add(TryClone(item, map, shallowOk, out e) ? e : null);
                }
                result = list;
                return true;
            }
            // Any struct is copied by value here, serializable or not, while Unity copies only
            // struct types its serializer supports.
            if (t.IsValueType)
            {
                return true;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && !(v is Delegate) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                object n = Activator.CreateInstance(t, true);
                for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
                {
                    foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object e;
                        if (!f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || IsSerializeField(f)) && TryClone(f.GetValue(v), map, shallowOk, out e))
                        {
                            f.SetValue(n, e);
                        }
                    }
                }
                result = n;
                return true;
            }
            // A null field in a [Serializable] class stays null in the copy, whereas Unity's
            // serializer gives it a new default instance.
            return shallowOk && !(v is Delegate);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (obj != null)
            {
                Host.ScheduleDestroy(obj, t);
            }
        }

        /// <summary>
        /// The body is empty, so the object is not kept when a new scene loads, as Unity would keep
        /// it.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static Object FindObjectOfType(Type type)
        {
            return Host.FindObject(type);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)Host.FindObject(typeof(T));
        }
    }
}
