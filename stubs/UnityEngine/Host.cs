// Host loop of the engine stand-in (not Unity API): runs frames, life cycle, coroutines, Destroy, input and messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static List<string> Log = new List<string>();
        internal static readonly object NoArg = new object();
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static List<Invocation> invokes = new List<Invocation>();
        static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static List<string[]> messages = new List<string[]>();
        static Queue<KeyValuePair<bool, Vector2>> clicks = new Queue<KeyValuePair<bool, Vector2>>();
        static List<KeyCode> keys = new List<KeyCode>();
        static HashSet<long> touching = new HashSet<long>();
        static Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        static bool building;
        static bool loading;
        static float scroll;

        // Run at the start of each frame, as a plug-in's manager does (the scene sets it).
        public static Action EachFrame;

        public static bool Quitted { get; private set; }

        class Invocation
        {
            public MonoBehaviour Owner;
            public string Method;
            public float Time;
        }

        public static void Reset()
        {
            DestroyAll();
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            doomed.Clear();
            messages.Clear();
            clicks.Clear();
            keys.Clear();
            touching.Clear();
            scroll = 0f;
            Time.Reset();
            Input.Reset();
            Screen.width = 640;
            Screen.height = 960;
            GUI.Shown.Clear();
            GUI.PendingClick = null;
            GUI.PendingText = null;
            TouchScreenKeyboard.open = null;
            Log.Clear();
            Quitted = false;
        }

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        public static GameObject Prefab(Func<GameObject> build)
        {
            bool was = building;
            building = true;
            try
            {
                GameObject g = build();
                MarkAsset(g, true);
                return g;
            }
            finally
            {
                building = was;
            }
        }

        public static void Load(Action build)
        {
            loading = true;
            try
            {
                build();
            }
            finally
            {
                loading = false;
            }
            foreach (GameObject g in objects.ToArray())
            {
                if (g.tr.parent0 == null)
                {
                    Refresh(g);
                }
            }
        }

        public static void Press(Vector2 screen)
        {
            clicks.Enqueue(new KeyValuePair<bool, Vector2>(true, screen));
        }

        public static void Release(Vector2 screen)
        {
            clicks.Enqueue(new KeyValuePair<bool, Vector2>(false, screen));
        }

        public static void Tap(Vector2 screen)
        {
            Press(screen);
            Step();
            Release(screen);
            Step();
        }

        public static void Key(KeyCode key)
        {
            keys.Add(key);
        }

        // The mouse button of the presses that follow (0 left, 1 right, 2 middle), the wheel's turn in
        // the next frame, the device's tilt.
        public static void MouseButton(int button) { Input.button = button; }
        public static void Scroll(float amount) { scroll = amount; }
        public static void SetAcceleration(Vector3 acceleration) { Input.tilt = acceleration; }

        // Clicks the index'th OnGUI button of that label drawn on the next frame.
        public static bool ClickButton(string label, int index = 1)
        {
            GUI.PendingClick = label;
            GUI.PendingIndex = index;
            Step();
            bool hit = GUI.PendingClick == null;
            GUI.PendingClick = null;
            return hit;
        }

        // Types text into the open on-screen keyboard and closes it (done), else into the index'th
        // OnGUI text field drawn on the next frame. False if neither took it.
        public static bool Type(string text, int index = 1)
        {
            TouchScreenKeyboard keyboard = TouchScreenKeyboard.open;
            TouchScreenKeyboard.open = null;
            if (keyboard != null)
            {
                keyboard.text = text;
                keyboard.done = true;
            }
            else
            {
                GUI.PendingText = text;
                GUI.PendingField = index;
            }
            Step();
            bool hit = keyboard != null || GUI.PendingText == null;
            GUI.PendingText = null;
            return hit;
        }

        public static void UnitySendMessage(string objectName, string method, string text)
        {
            lock (messages)
            {
                messages.Add(new string[] { objectName, method, text });
            }
        }

        public static void Pause()
        {
            Broadcast("OnApplicationPause", true);
        }

        public static void Resume()
        {
            Broadcast("OnApplicationPause", false);
        }

        // As in Unity, the objects are destroyed once the application has quit.
        public static void Quit()
        {
            if (!Quitted)
            {
                Broadcast("OnApplicationQuit", NoArg);
                Quitted = true;
                DestroyAll();
            }
        }

        static void DestroyAll()
        {
            foreach (GameObject g in objects.ToArray())
            {
                if (g.tr.parent0 == null)
                {
                    DestroyNow(g);
                }
            }
        }

        public static void Run(float seconds)
        {
            // Frames are fixed 1/30 s steps; the 1e-4 slack keeps float rounding from adding a
            // frame, so Run(1f) makes 30 Steps, not 31.
            for (float t = 0f; t < seconds - 1e-4f && !Quitted; t += 1f / 30f)
            {
                Step();
            }
        }

        public static void Step()
        {
            Step(1f / 30f);
        }

        /// <summary>
        /// FixedUpdate runs once per Step whatever dt is, unlike Unity's fixed timestep. The order
        /// is: input, queued messages, triggers, Start, FixedUpdate, Update, due Invokes, most
        /// coroutines, LateUpdate, OnGUI, end-of-frame coroutines, then due Destroys.
        /// </summary>
        public static void Step(float dt)
        {
            if (Quitted)
            {
                return;
            }
            Time.Advance(dt);
            Input.BeginFrame(clicks.Count > 0 ? clicks.Dequeue() : (KeyValuePair<bool, Vector2>?)null, keys);
            keys = new List<KeyCode>();
            Input.wheel = scroll;
            scroll = 0f;
            if (EachFrame != null)
            {
                EachFrame();
            }
            string[][] mail;
            lock (messages)
            {
                mail = messages.ToArray();
                messages.Clear();
            }
            foreach (string[] m in mail)
            {
                GameObject g = GameObject.Find(m[0]);
                if (g == null)
                {
                    Log.Add("SendMessage: object " + m[0] + " not found!");
                }
                else
                {
                    g.SendMessage(m[1], m[2]);
                }
            }
            Triggers();
            MonoBehaviour[] all = behaviours.ToArray();
            foreach (MonoBehaviour mb in all)
            {
                if (mb.isOn && !mb.started)
                {
                    mb.started = true;
                    Call(mb, "Start", NoArg);
                }
            }
            Pass(all, "FixedUpdate");
            Pass(all, "Update");
            foreach (Invocation inv in invokes.ToArray())
            {
                if (inv.Time <= Time.time && invokes.Contains(inv))
                {
                    invokes.Remove(inv);
                    if (!Call(inv.Owner, inv.Method, NoArg))
                    {
                        Log.Add("Trying to Invoke method: " + inv.Owner.GetType().Name + "." + inv.Method + " couldn't be called.");
                    }
                }
            }
            Resume(false);
            Pass(behaviours.ToArray(), "LateUpdate");
            GUI.Shown.Clear();
            Pass(behaviours.ToArray(), "OnGUI");
            Resume(true);
            foreach (KeyValuePair<Object, float> d in doomed.ToArray())
            {
                if (d.Value <= Time.time)
                {
                    doomed.Remove(d);
                    DestroyNow(d.Key);
                }
            }
        }

        static void Pass(MonoBehaviour[] list, string method)
        {
            foreach (MonoBehaviour mb in list)
            {
                if (mb.isOn && mb.started)
                {
                    Call(mb, method, NoArg);
                }
            }
        }

        static void Broadcast(string method, object arg)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.awoken && mb.go.live && !mb.destroyed)
                {
                    Call(mb, method, arg);
                }
            }
        }

        /// <summary>
        /// Searches public and non-public instance methods up to MonoBehaviour for a name match
        /// with at most one parameter, preferring one whose parameter count fits withArg; results,
        /// misses included, are cached.
        /// </summary>
        internal static MethodInfo Method(Type type, string name, bool withArg)
        {
            var key = (type, name, withArg);
            MethodInfo found;
            if (methods.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int n = m.GetParameters().Length;
                    if (m.Name == name && n <= 1 && !m.IsGenericMethodDefinition && (found == null || n == (withArg ? 1 : 0)))
                    {
                        found = m;
                    }
                }
            }
            methods[key] = found;
            return found;
        }

        /// <summary>
        /// Returns true whenever a method exists, even if it threw, because exceptions are logged,
        /// not rethrown; a missing argument becomes the parameter type's default, 0 for an int.
        /// </summary>
        internal static bool Call(object target, string name, object arg)
        {
            MethodInfo m = Method(target.GetType(), name, arg != NoArg);
            if (m == null)
            {
                return false;
            }
            ParameterInfo[] ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                Type pt = ps[0].ParameterType;
                args = new object[] { arg == NoArg || arg == null ? (pt.IsValueType ? Activator.CreateInstance(pt) : null) : arg };
            }
            try
            {
                IEnumerator routine = m.Invoke(target, args) as IEnumerator;
                MonoBehaviour mb = target as MonoBehaviour;
                if (routine != null && mb != null)
                {
                    StartCoroutine(mb, routine, null);
                }
            }
            catch (Exception e)
            {
                Fail(e);
            }
            return true;
        }

        static void Fail(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            Log.Add("Exception: " + e);
            Console.Error.WriteLine(e);
        }

        internal static void Adopt(GameObject root)
        {
            // Objects built inside Prefab stay assets, kept out of objects and behaviours, so they
            // get no Awake or frame calls.
            if (building)
            {
                MarkAsset(root, true);
                return;
            }
            Register(root);
            Refresh(root);
        }

        static void Register(GameObject g)
        {
            objects.Add(g);
            foreach (Component c in g.components)
            {
                if (c is MonoBehaviour)
                {
                    behaviours.Add((MonoBehaviour)c);
                }
            }
            foreach (Transform t in g.tr.children)
            {
                Register(t.go);
            }
        }

        static void MarkAsset(GameObject g, bool asset)
        {
            g.asset = asset;
            if (asset && objects.Remove(g))
            {
                foreach (Component c in g.components)
                {
                    behaviours.Remove(c as MonoBehaviour);
                }
            }
            if (!asset && !objects.Contains(g))
            {
                objects.Add(g);
                foreach (Component c in g.components)
                {
                    if (c is MonoBehaviour)
                    {
                        behaviours.Add((MonoBehaviour)c);
                    }
                }
            }
            foreach (Transform t in g.tr.children)
            {
                MarkAsset(t.go, asset);
            }
        }

        internal static void Reparented(GameObject g)
        {
            bool asset = g.tr.parent0 != null && g.tr.parent0.go.asset;
            if (asset != g.asset)
            {
                MarkAsset(g, asset);
            }
            Refresh(g);
        }

        internal static void Added(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && !c.go.asset)
            {
                behaviours.Add(mb);
                Sync(mb);
            }
        }

        internal static void Refresh(GameObject g)
        {
            // Nothing wakes during Load; Load refreshes each root once build returns, so a scene's
            // Awake calls come after its whole construction.
            if (loading)
            {
                return;
            }
            bool now = !g.destroyed && !g.asset && g.activeInHierarchy;
            if (now != g.live)
            {
                g.live = now;
                foreach (Component c in g.components.ToArray())
                {
                    if (c is MonoBehaviour)
                    {
                        Sync((MonoBehaviour)c);
                    }
                }
            }
            foreach (Transform t in g.tr.children.ToArray())
            {
                Refresh(t.go);
            }
        }

        internal static void Sync(MonoBehaviour mb)
        {
            if (mb.destroyed || mb.go.asset || loading)
            {
                return;
            }
            // Awake comes the first time the object is live, even if the behaviour is disabled;
            // OnEnable or OnDisable then tracks enabled. Leaving live stops the behaviour's
            // coroutines, while merely disabling it does not, as in Unity.
            if (mb.go.live && !mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake", NoArg);
            }
            bool on = mb.go.live && mb.enabled0 && mb.awoken && !mb.destroyed;
            if (on != mb.isOn)
            {
                mb.isOn = on;
                Call(mb, on ? "OnEnable" : "OnDisable", NoArg);
            }
            if (!mb.go.live)
            {
                StopCoroutines(mb, c => true);
            }
        }

        internal static Object FindObject(Type type)
        {
            foreach (GameObject g in objects)
            {
                if (!g.destroyed && g.activeInHierarchy)
                {
                    foreach (Component c in g.components)
                    {
                        if (!c.destroyed && type.IsInstanceOfType(c))
                        {
                            return c;
                        }
                    }
                }
            }
            return null;
        }

        internal static GameObject Find(string name)
        {
            // A name with a slash matches its first part only among roots and walks the rest below
            // it; a plain name can also match a child. The object found must be active in the
            // hierarchy.
            string[] path = name.TrimStart('/').Split(new char[] { '/' }, 2);
            foreach (GameObject g in objects)
            {
                if (g.destroyed || g.objectName != path[0] || (name.Contains("/") && g.tr.parent0 != null))
                {
                    continue;
                }
                Transform t = path.Length > 1 ? g.tr.Find(path[1]) : g.tr;
                if (t != null && t.go.activeInHierarchy)
                {
                    return t.go;
                }
            }
            return null;
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            GameObject g = obj as GameObject;
            Component c = obj as Component;
            if (g != null)
            {
                // The whole subtree gets OnDisable in a first pass and OnDestroy in a second.
                List<GameObject> tree = new List<GameObject>();
                Gather(g, tree);
                foreach (GameObject x in tree)
                {
                    x.live = false;
                    foreach (Component k in x.components.ToArray())
                    {
                        if (k is MonoBehaviour)
                        {
                            Sync((MonoBehaviour)k);
                        }
                    }
                }
                foreach (GameObject x in tree)
                {
                    foreach (Component k in x.components.ToArray())
                    {
                        Kill(k);
                    }
                    x.destroyed = true;
                    objects.Remove(x);
                }
                g.tr.SetParentRaw(null);
            }
            else if (c != null && !(c is Transform))
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.isOn)
                {
                    mb.isOn = false;
                    Call(mb, "OnDisable", NoArg);
                }
                Kill(c);
                c.go.components.Remove(c);
            }
            else if (c == null)
            {
                obj.destroyed = true;
            }
        }

        static void Gather(GameObject g, List<GameObject> tree)
        {
            tree.Add(g);
            foreach (Transform t in g.tr.children)
            {
                Gather(t.go, tree);
            }
        }

        static void Kill(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (mb.awoken)
                {
                    Call(mb, "OnDestroy", NoArg);
                }
                StopCoroutines(mb, x => true);
                invokes.RemoveAll(i => i.Owner == (object)mb);
                behaviours.Remove(mb);
            }
            c.destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            Coroutine c = new Coroutine();
            c.owner = owner;
            c.routine = routine;
            c.method = method;
            if (routine == null || owner.destroyed || owner.go.asset || !owner.go.activeInHierarchy)
            {
                // The text matches Unity's warning but is recorded only in Host.Log, and the
                // returned Coroutine is already done.
                Log.Add("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                c.done = true;
                return c;
            }
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.owner == (object)owner && which(c))
                {
                    c.done = true;
                    coroutines.Remove(c);
                }
            }
        }

        static void Advance(Coroutine c)
        {
            bool more = false;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Fail(e);
            }
            // A finished coroutine resumes any coroutine waiting on it at once, not at the next
            // pass.
            if (!more || c.done)
            {
                c.done = true;
                coroutines.Remove(c);
                foreach (Coroutine parent in coroutines.ToArray())
                {
                    if (parent.wait == c && !parent.done)
                    {
                        Advance(parent);
                    }
                }
                return;
            }
            c.wait = c.routine.Current;
            c.frame = Time.frameCount;
            WaitForSeconds w = c.wait as WaitForSeconds;
            if (w != null)
            {
                c.until = Time.time + w.seconds;
            }
            IEnumerator nested = c.wait as IEnumerator;
            if (nested != null)
            {
                c.wait = StartCoroutine(c.owner, nested, null);
            }
        }

        static void Resume(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.done && (c.wait is WaitForEndOfFrame) == endOfFrame && Ready(c))
                {
                    Advance(c);
                }
            }
        }

        static bool Ready(Coroutine c)
        {
            object w = c.wait;
            if (w is WaitForEndOfFrame)
            {
                return true;
            }
            if (w is Coroutine)
            {
                return ((Coroutine)w).done;
            }
            // c.frame marks the frame of the yield, so the remaining kinds of yield wait for
            // frameCount to pass it: a yield null made at frame 5 waits until frameCount reaches
            // 6. Other objects are polled through an isDone property if they have one.
            if (c.frame >= Time.frameCount)
            {
                return false;
            }
            if (w is WaitForSeconds)
            {
                return Time.time >= c.until;
            }
            PropertyInfo p = w != null ? w.GetType().GetProperty("isDone") : null;
            return p == null || (bool)p.GetValue(w, null);
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time)
        {
            Invocation inv = new Invocation();
            inv.Owner = owner;
            inv.Method = method;
            inv.Time = Time.time + time;
            invokes.Add(inv);
        }

        /// <summary>
        /// Only enabled BoxColliders on live objects count, and only OnTriggerEnter is sent, when a
        /// pair starts to overlap, to the object that has the method; Unity also needs a trigger
        /// and a Rigidbody and sends Stay and Exit.
        /// </summary>
        static void Triggers()
        {
            List<BoxCollider> boxes = new List<BoxCollider>();
            List<BoxCollider> receivers = new List<BoxCollider>();
            foreach (GameObject g in objects)
            {
                if (g.live)
                {
                    bool receives = false;
                    foreach (Component c in g.components)
                    {
                        receives |= c is MonoBehaviour && !c.destroyed && Method(c.GetType(), "OnTriggerEnter", true) != null;
                    }
                    foreach (Component c in g.components)
                    {
                        BoxCollider b = c as BoxCollider;
                        if (b != null && b.enabled && !b.destroyed)
                        {
                            boxes.Add(b);
                            if (receives)
                            {
                                receivers.Add(b);
                            }
                        }
                    }
                }
            }
            HashSet<long> now = new HashSet<long>();
            foreach (BoxCollider a in receivers)
            {
                foreach (BoxCollider b in boxes)
                {
                    if (a.go != b.go && Physics.Overlap(a, b))
                    {
                        // The key holds a's hash in the high bits and b's in the low bits; this
                        // frame's pairs replace the old set, so a pair that parts and meets again
                        // is entered again.
                        long key = ((long)a.GetHashCode() << 32) | (uint)b.GetHashCode();
                        now.Add(key);
                        if (!touching.Contains(key))
                        {
                            a.go.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
                        }
                    }
                }
            }
            touching = now;
        }
    }
}
