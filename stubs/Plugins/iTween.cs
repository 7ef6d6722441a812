// Stand-in for the iTween tweening plug-in: MoveTo, ScaleTo and ValueTo with the Hashtable keys the
// scripts pass (x/y/z, position, scale, islocal, from/to, time, easetype, onupdate, oncomplete,
// oncompletetarget). A call adds an iTween component to the target; it runs on the simulated clock
// (Time.deltaTime), ends exactly on the target value, sends its callbacks with SendMessage and removes
// itself. A new move or scale on an object replaces the one already running there, as iTween does.
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

public class iTween : MonoBehaviour
{
    enum Kind { Move, Scale, Value }

    Kind kind;
    Hashtable args;
    float duration = 1f, elapsed;
    bool begun, finished, local;
    Vector3 fromV, toV;
    float fromF, toF;
    Func<float, float> ease;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable(args.Length / 2);
        if (args.Length % 2 != 0) { Debug.LogError("iTween.Hash needs an even number of arguments"); return h; }
        for (int i = 0; i < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, Kind.Move, args);
    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, Kind.Scale, args);
    public static void ValueTo(GameObject target, Hashtable args)
    {
        if (args == null || !args.ContainsKey("from") || !args.ContainsKey("to") || !args.ContainsKey("onupdate"))
        {
            Debug.LogError("iTween Error: ValueTo() requires 'from', 'to' and 'onupdate'");
            return;
        }
        Launch(target, Kind.Value, args);
    }

    static void Launch(GameObject target, Kind kind, Hashtable given)
    {
        if (target == null) { Debug.LogError("iTween Error: no target"); return; }
        Hashtable a = new Hashtable();
        foreach (DictionaryEntry e in given) a[e.Key is string s ? s.ToLowerInvariant() : e.Key] = e.Value;
        iTween t = target.AddComponent<iTween>();
        t.kind = kind;
        t.args = a;
        // Only time sets the length: the plug-in's delay, speed and looptype keys are ignored in
        // this stub, so a tween starts at once, plays once and never loops.
        if (a.ContainsKey("time")) t.duration = Num(a["time"]);
        t.local = a.ContainsKey("islocal") && Convert.ToBoolean(a["islocal"]);
        t.ease = Ease(a.ContainsKey("easetype") ? a["easetype"] as string : "easeoutexpo");
    }

    static float Num(object o) => Convert.ToSingle(o, CultureInfo.InvariantCulture);

    void Update()
    {
        if (finished) return;
        if (!begun) Begin();
        elapsed += Time.deltaTime;
        if (elapsed >= duration) { Finish(); return; }
        Apply(ease(elapsed / duration));
        CallBack("onupdate");
    }

    // Start values are taken when the tween starts; an older move or scale of the object stops.
    void Begin()
    {
        begun = true;
        if (kind != Kind.Value)
            foreach (iTween other in GetComponents<iTween>())
            {
                if (other == this) break;
                if (other.kind == kind && !other.finished) other.Dispose();
            }
        if (kind == Kind.Value) { fromF = Num(args["from"]); toF = Num(args["to"]); return; }
        string whole = kind == Kind.Move ? "position" : "scale";
        fromV = kind == Kind.Scale ? transform.localScale : local ? transform.localPosition : transform.position;
        toV = fromV;
        if (args.ContainsKey(whole))
            toV = (Vector3)args[whole];
        else
        {
            if (args.ContainsKey("x")) toV.x = Num(args["x"]);
            if (args.ContainsKey("y")) toV.y = Num(args["y"]);
            if (args.ContainsKey("z")) toV.z = Num(args["z"]);
        }
    }

    float valueNow;
    void Apply(float p, bool end = false)
    {
        if (kind == Kind.Value) { valueNow = end ? toF : fromF + (toF - fromF) * p; return; }
        Vector3 v = end ? toV : Vector3.LerpUnclamped(fromV, toV, p);
        if (kind == Kind.Scale) transform.localScale = v;
        else if (local) transform.localPosition = v;
        else transform.position = v;
    }

    void Finish()
    {
        Apply(1f, true);
        if (kind == Kind.Value) CallBack("onupdate");
        Dispose();
        CallBack("oncomplete");
    }

    void Dispose()
    {
        finished = true;
        Destroy(this);
    }

    void CallBack(string name)
    {
        if (!args.ContainsKey(name)) return;
        if (!(args[name] is string method)) { Debug.LogError("iTween Error: callback method references must be passed as a String"); return; }
        GameObject target = args[name + "target"] as GameObject ?? gameObject;
        // The plug-in's onupdateparams and oncompleteparams keys are not read here; only a ValueTo
        // update gets an argument, the current value.
        object param = kind == Kind.Value && name == "onupdate" ? (object)valueNow : null;
        target.SendMessage(method, param, SendMessageOptions.DontRequireReceiver);
    }

    // The easing curves by iTween's names (any case); an unknown name runs linear.
    static Func<float, float> Ease(string name)
    {
        const float s = 1.70158f;
        // Only these seven ease types have curves in this stub; the plug-in's others, such as
        // easeInOutQuad or spring, run linear here.
        switch ((name ?? string.Empty).ToLowerInvariant())
        {
            case "easeinquad": return t => t * t;
            case "easeoutquad": return t => t * (2f - t);
            case "easeincubic": return t => t * t * t;
            case "easeoutcubic": return t => { t -= 1f; return t * t * t + 1f; };
            case "easeoutexpo": return t => 1f - Mathf.Pow(2f, -10f * t);
            case "easeoutback": return t => { t -= 1f; return t * t * ((s + 1f) * t + s) + 1f; };
            case "easeoutbounce": return Bounce;
            default: return t => t;
        }
    }

    static float Bounce(float t)
    {
        if (t < 1f / 2.75f) return 7.5625f * t * t;
        if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
        if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
        t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
    }
}
