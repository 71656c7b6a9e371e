// Stand-in for UnityEngine.ScriptableObject (Unity engine): a data asset not attached to a GameObject.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            Host.Call(so, "Awake", Host.NoArg);
            Host.Call(so, "OnEnable", Host.NoArg);
            return so;
        }
    }
}
