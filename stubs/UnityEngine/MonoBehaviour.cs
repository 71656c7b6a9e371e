// Stand-in for UnityEngine.MonoBehaviour (Unity engine): script base with coroutines and Invoke.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool isOn;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Host.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return this.StartCoroutine(methodName, Host.NoArg);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Host.Method(this.GetType(), methodName, value != Host.NoArg);
            if (m == null)
            {
                Host.Log.Add("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object[] args = m.GetParameters().Length == 0 ? null : new object[] { value == Host.NoArg ? null : value };
            return Host.StartCoroutine(this, (IEnumerator)m.Invoke(this, args), methodName);
        }

        public void StopCoroutine(Coroutine routine)
        {
            Host.StopCoroutines(this, c => c == routine);
        }

        public void StopCoroutine(string methodName)
        {
            Host.StopCoroutines(this, c => c.method == methodName);
        }

        public void StopAllCoroutines()
        {
            Host.StopCoroutines(this, c => true);
        }

        public void Invoke(string methodName, float time)
        {
            Host.Invoke(this, methodName, time);
        }
    }
}
