// Stand-in for the iTween plug-in: each tween is a component on its object, run frame by frame with linear easing.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only three ease types exist here, and no tween reads an "easetype" argument, so every tween
    /// eases linearly. Real iTween has many more ease types and defaults to easeOutExpo.
    /// </summary>
    public enum EaseType
    {
        linear,
        easeInOutQuad,
        easeOutBack
    }

    public enum LoopType
    {
        none,
        loop,
        pingPong
    }

    string type;
    string method;
    Hashtable args;
    object from;
    object to;
    Vector3[] path;
    float time;
    float delay;
    float elapsed;
    bool local;
    bool begun;
    bool stopped;
    bool reverse;
    LoopType loopType;

    public static Hashtable Hash(params object[] args)
    {
        // An odd number of arguments silently drops the last one here. Real iTween instead logs an
        // error and returns null.
        Hashtable hash = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", "to", args); }
    public static void MoveAdd(GameObject target, Hashtable args) { Launch(target, "move", "add", args); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", "to", args); }
    public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, "rotate", "add", args); }
    public static void RotateBy(GameObject target, Hashtable args) { Launch(target, "rotate", "by", args); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "value", "to", args); }
    public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, "shake", "add", args); }
    public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, "shakerot", "add", args); }
    public static void PunchScale(GameObject target, Hashtable args) { Launch(target, "punch", "add", args); }
    public static void PunchScale(GameObject target, Vector3 amount, float time) { PunchScale(target, Hash("amount", amount, "time", time)); }

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.Kill();
        }
    }

    static void Launch(GameObject target, string type, string method, Hashtable args)
    {
        foreach (iTween old in target.GetComponents<iTween>())
        {
            if (type != "value" && old.type == type && !old.stopped)
            {
                old.Kill();
            }
        }
        iTween tween = target.AddComponent<iTween>();
        tween.type = type;
        tween.method = method;
        tween.args = args;
        tween.local = args["islocal"] is bool && (bool)args["islocal"];
        tween.delay = Number(args, "delay", 0f);
        tween.loopType = args["looptype"] is LoopType ? (LoopType)args["looptype"] : LoopType.none;
    }

    static float Number(Hashtable args, string key, float fallback)
    {
        return args[key] == null ? fallback : System.Convert.ToSingle(args[key]);
    }

    static Vector3 Vector(Hashtable args, string key, Vector3 basis)
    {
        Vector3 v = args[key] is Vector3 ? (Vector3)args[key] : basis;
        return new Vector3(Number(args, "x", v.x), Number(args, "y", v.y), Number(args, "z", v.z));
    }

    static object Lerp(object a, object b, float t)
    {
        if (a is Color)
        {
            Color x = (Color)a;
            Color y = (Color)b;
            return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
        }
        if (a is Vector3)
        {
            return (Vector3)a + ((Vector3)b - (Vector3)a) * t;
        }
        float f = System.Convert.ToSingle(a);
        return f + (System.Convert.ToSingle(b) - f) * t;
    }

    void Kill()
    {
        this.stopped = true;
        Destroy(this);
    }

    Vector3 Current
    {
        get
        {
            switch (this.type)
            {
                case "move":
                case "shake":
                    return this.local ? this.transform.localPosition : this.transform.position;
                case "scale":
                case "punch":
                    return this.transform.localScale;
                default:
                    return this.transform.localEulerAngles;
            }
        }
        set
        {
            switch (this.type)
            {
                case "move":
                case "shake":
                    if (this.local)
                    {
                        this.transform.localPosition = value;
                    }
                    else
                    {
                        this.transform.position = value;
                    }
                    break;
                case "scale":
                case "punch":
                    this.transform.localScale = value;
                    break;
                default:
                    this.transform.localEulerAngles = value;
                    break;
            }
        }
    }

    void Begin()
    {
        this.begun = true;
        float distance = 0f;
        if (this.type == "value")
        {
            this.from = this.args["from"];
            this.to = this.args["to"];
            if (this.from is Vector3)
            {
                distance = Vector3.Distance((Vector3)this.from, (Vector3)this.to);
            }
        }
        else
        {
            Vector3 start = this.Current;
            Vector3 amount = Vector(this.args, "amount", Vector3.zero);
            Vector3 end = this.method == "add" ? start + amount : Vector(this.args, this.type == "scale" ? "scale" : "position", start);
            if (this.method == "by")
            {
                end = start + amount * 360f;
            }
            this.from = start;
            this.to = this.type.StartsWith("shake") || this.type == "punch" ? amount : end;
            Vector3[] points = this.args["path"] as Vector3[];
            if (points != null)
            {
                this.path = new Vector3[points.Length + 1];
                this.path[0] = start;
                points.CopyTo(this.path, 1);
                for (int i = 1; i < this.path.Length; i++)
                {
                    distance += Vector3.Distance(this.path[i - 1], this.path[i]);
                }
            }
            else
            {
                distance = Vector3.Distance(start, end);
            }
        }
        this.time = this.args["time"] == null && this.args["speed"] != null ? distance / Number(this.args, "speed", 1f) : Number(this.args, "time", 1f);
    }

    void Update()
    {
        if (this.stopped)
        {
            return;
        }
        if (this.delay > 0f)
        {
            this.delay -= Time.deltaTime;
            return;
        }
        if (!this.begun)
        {
            this.Begin();
        }
        this.elapsed += Time.deltaTime;
        float t = this.time > 0f ? Mathf.Clamp01(this.elapsed / this.time) : 1f;
        this.Apply(this.reverse ? 1f - t : t);
        if (t < 1f || this.stopped)
        {
            return;
        }
        if (this.loopType != LoopType.none)
        {
            this.elapsed = 0f;
            this.reverse = this.loopType == LoopType.pingPong && !this.reverse;
            return;
        }
        this.Kill();
        this.Send("oncomplete", this.args["oncompleteparams"], this.args.ContainsKey("oncompleteparams"));
    }

    void Apply(float t)
    {
        object value;
        if (this.type == "value")
        {
            value = Lerp(this.from, this.to, t);
        }
        else
        {
            Vector3 amount = (Vector3)this.to;
            Vector3 v;
            if (this.path != null)
            {
                v = this.PathPoint(t);
            }
            else if (this.type == "punch")
            {
                v = (Vector3)this.from + amount * (Mathf.Sin(t * Mathf.PI * 2f) * (1f - t));
            }
            else if (this.type.StartsWith("shake"))
            {
                float k = 1f - t;
                v = (Vector3)this.from + new Vector3(amount.x * Random.Range(-k, k), amount.y * Random.Range(-k, k), amount.z * Random.Range(-k, k));
            }
            else
            {
                v = (Vector3)Lerp(this.from, this.to, t);
            }
            this.Current = v;
            value = v;
        }
        // Here every tween type sends its current value with onupdate. Real iTween passes the
        // "onupdateparams" argument for move, scale and rotate tweens, and sends the computed
        // value only for ValueTo.
        this.Send("onupdate", value, true);
    }

    Vector3 PathPoint(float t)
    {
        float total = 0f;
        for (int i = 1; i < this.path.Length; i++)
        {
            total += Vector3.Distance(this.path[i - 1], this.path[i]);
        }
        float left = total * t;
        for (int i = 1; i < this.path.Length; i++)
        {
            float d = Vector3.Distance(this.path[i - 1], this.path[i]);
            if (left <= d && d > 0f)
            {
                return (Vector3)Lerp(this.path[i - 1], this.path[i], left / d);
            }
            left -= d;
        }
        return this.path[this.path.Length - 1];
    }

    void Send(string key, object value, bool withValue)
    {
        string name = this.args[key] as string;
        object given = this.args[key + "target"];
        GameObject target = given == null ? this.gameObject : given as GameObject;
        if (name == null || target == null)
        {
            return;
        }
        if (withValue)
        {
            target.SendMessage(name, value);
        }
        else
        {
            target.SendMessage(name);
        }
    }
}
