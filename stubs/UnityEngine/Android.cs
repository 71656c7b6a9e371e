// Stand-in for UnityEngine.AndroidJavaObject, AndroidJavaClass and AndroidJavaRunnable (Unity engine): calls go by reflection to the Stubs class marked [JavaClass("java.name")].
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum)]
    public sealed class JavaClassAttribute : Attribute
    {
        public string Name { get; private set; }

        public JavaClassAttribute(string name) { this.Name = name; }
    }

    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject
    {
        internal object instance;
        internal Type type;
        internal string javaName;

        internal AndroidJavaObject()
        {
        }

        internal AndroidJavaObject(object instance)
        {
            this.instance = instance;
            this.type = instance.GetType();
            this.javaName = this.type.FullName;
        }

        public void Call(string methodName, params object[] args) { this.Invoke<object>(methodName, args, false); }

        public T Call<T>(string methodName, params object[] args) { return this.Invoke<T>(methodName, args, false); }

        public void CallStatic(string methodName, params object[] args) { this.Invoke<object>(methodName, args, true); }

        public T CallStatic<T>(string methodName, params object[] args) { return this.Invoke<T>(methodName, args, true); }

        public T GetStatic<T>(string fieldName)
        {
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Static;
            FieldInfo f = this.type == null ? null : this.type.GetField(fieldName, flags);
            PropertyInfo p = this.type == null || f != null ? null : this.type.GetProperty(fieldName, flags);
            if (f == null && p == null)
            {
                Debug.Log("AndroidJava: no static field " + this.javaName + "." + fieldName);
                return default(T);
            }
            return Result<T>(f != null ? f.GetValue(null) : p.GetValue(null));
        }

        T Invoke<T>(string methodName, object[] args, bool isStatic)
        {
            args = args ?? new object[0];
            // The runnable runs at once on the calling thread here, whereas on Android
            // runOnUiThread posts it to the UI thread to run later.
            if (!isStatic && methodName == "runOnUiThread" && args.Length == 1 && args[0] is AndroidJavaRunnable run)
            {
                run();
                return default(T);
            }
            BindingFlags flags = BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
            MethodInfo[] methods = this.type == null || (!isStatic && this.instance == null) ? new MethodInfo[0] : this.type.GetMethods(flags);
            // Methods are matched by name and argument count, first taking only arguments already
            // of each parameter's type, then allowing conversions such as int to long; Unity
            // instead picks the method by the JNI signature it builds from the arguments.
            for (int pass = 0; pass < 2; pass++)
            {
                foreach (MethodInfo m in methods)
                {
                    object[] converted = m.Name == methodName ? Convert(m.GetParameters(), args, pass == 1) : null;
                    if (converted != null)
                    {
                        try
                        {
                            return Result<T>(m.Invoke(this.instance, converted));
                        }
                        catch (Exception e)
                        {
                            // A call that throws is logged and gives default(T), as a missing
                            // method below does; Unity throws an AndroidJavaException in both
                            // cases.
                            Debug.LogError("AndroidJava: " + this.javaName + "." + methodName + " threw " + (e.InnerException ?? e));
                            return default(T);
                        }
                    }
                }
            }
            Debug.Log("AndroidJava: no method " + this.javaName + "." + methodName + " taking " + args.Length + " argument(s)");
            return default(T);
        }

        static object[] Convert(ParameterInfo[] ps, object[] args, bool change)
        {
            if (ps.Length != args.Length)
            {
                return null;
            }
            object[] result = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                Type t = ps[i].ParameterType;
                object a = args[i] is AndroidJavaObject j && !typeof(AndroidJavaObject).IsAssignableFrom(t) ? j.instance : args[i];
                if (a == null ? t.IsValueType : !t.IsInstanceOfType(a) && !(change && TryChange(a, t, out a)))
                {
                    return null;
                }
                result[i] = a;
            }
            return result;
        }

        static bool TryChange(object value, Type t, out object result)
        {
            result = null;
            try
            {
                result = t.IsEnum ? Enum.ToObject(t, value) : System.Convert.ChangeType(value, t, CultureInfo.InvariantCulture);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        static T Result<T>(object value)
        {
            if (typeof(T) == typeof(AndroidJavaObject) && value != null && !(value is AndroidJavaObject))
            {
                value = new AndroidJavaObject(value);
            }
            if (value == null || value is T)
            {
                return value == null ? default(T) : (T)value;
            }
            return TryChange(value, typeof(T), out object v) ? (T)v : default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        static Dictionary<string, Type> classes;

        public AndroidJavaClass(string className)
        {
            if (classes == null)
            {
                classes = new Dictionary<string, Type>();
                foreach (Type t in typeof(JavaClassAttribute).Assembly.GetTypes())
                {
                    foreach (JavaClassAttribute a in t.GetCustomAttributes<JavaClassAttribute>(false))
                    {
                        classes[a.Name] = t;
                    }
                }
            }
            this.javaName = className;
            if (!classes.TryGetValue(className, out this.type))
            {
                // Unity's constructor throws for an unknown class; here the class is only logged,
                // and later calls find no member.
                Debug.Log("AndroidJava: unknown class " + className);
            }
        }
    }
}
