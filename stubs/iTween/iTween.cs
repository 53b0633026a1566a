// Stand-in for the iTween plug-in: each call adds an iTween component to the target that moves, turns, scales or counts a value over frames, then sends onupdate/oncomplete by name; eases are plain curves.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only these eleven eases exist in this stub, and the plug-in has many more, such as spring
    /// and bounce; an ease name not in this list makes Enum.Parse throw.
    /// </summary>
    public enum EaseType { easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeInOutExpo, linear }
    public enum LoopType { none, loop, pingPong }

    private string type, tweenName;
    private Hashtable args;
    private bool started, stopped, reverse, local, physics;
    private float time, delay, elapsed, lastReal, fromF, toF;
    private Vector3 from, to;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move"); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotate"); }
    public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, "rotateby"); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale"); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "value"); }
    public static void LookTo(GameObject target, Hashtable args) { Launch(target, args, "look"); }
    public static void LookFrom(GameObject target, Hashtable args) { Launch(target, args, "lookfrom"); }
    public static void PunchRotation(GameObject target, Hashtable args) { Launch(target, args, "punch"); }
    public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, args, "shake"); }

    public static void Stop() { foreach (iTween t in FindObjectsOfType<iTween>()) t.Dispose(); }
    public static void Stop(GameObject target) { foreach (iTween t in target.GetComponents<iTween>()) t.Dispose(); }
    public static void StopByName(GameObject target, string name)
    {
        foreach (iTween t in target.GetComponents<iTween>()) if (t.tweenName == name) t.Dispose();
    }

    // The game's own addition to its iTween: marks the target's running tweens as physics tweens. Held; they move the same.
    public static void SetPhysice(GameObject target, bool physics)
    {
        foreach (iTween t in target.GetComponents<iTween>()) t.physics = physics;
    }

    private static void Launch(GameObject target, Hashtable args, string type)
    {
        Hashtable a = new Hashtable();
        foreach (DictionaryEntry e in args) a[e.Key.ToString().ToLower()] = e.Value;
        // A new tween of one kind replaces the one of that kind running on the target.
        foreach (iTween old in target.GetComponents<iTween>()) if (old.type == type) old.Dispose();
        iTween t = target.AddComponent<iTween>();
        t.type = type;
        t.args = a;
        t.tweenName = a["name"] as string;
        t.delay = Num("delay", 0f, a);
        t.local = a["islocal"] != null ? (bool)a["islocal"] : type == "rotateby";
        t.lastReal = Time.realtimeSinceStartup;
    }

    private static float Num(string key, float d, Hashtable a) { return a[key] == null ? d : Convert.ToSingle(a[key]); }

    private void Dispose()
    {
        stopped = true;
        Destroy(this);
    }

    private void Update()
    {
        if (stopped) return;
        float dt = args["ignoretimescale"] != null && (bool)args["ignoretimescale"] ? Time.realtimeSinceStartup - lastReal : Time.deltaTime;
        lastReal = Time.realtimeSinceStartup;
        if (delay > 0 && (delay -= dt) > 0) return;
        // No onstart message is sent in this stub, though the plug-in sends one when the tween
        // begins.
        if (!started) Begin();
        elapsed += dt;
        float p = time > 0 ? Mathf.Clamp01(elapsed / time) : 1f;
        Apply(p);
        if (stopped) return;
        if (p < 1f) return;
        LoopType loop = Parse(args["looptype"], LoopType.none);
        if (loop == LoopType.none)
        {
            Dispose();
            Send("oncomplete", args["oncompleteparams"]);
            return;
        }
        elapsed = 0;
        if (loop == LoopType.pingPong) reverse = !reverse;
    }

    // Reads the start and end values once the delay is over, as the target stands then.
    private void Begin()
    {
        started = true;
        Transform tr = transform;
        switch (type)
        {
            // A "path" argument is ignored here and the object moves straight to the end point,
            // while the plug-in's MoveTo can follow a path of points.
            case "move":
                from = local ? tr.localPosition : tr.position;
                to = Target("position", from, false);
                break;
            case "scale":
                from = tr.localScale;
                to = Target("scale", from, true);
                break;
            case "value":
                // Only float from and to values work here, because Num converts them with
                // Convert.ToSingle, while the plug-in's ValueTo also tweens Vector2, Vector3,
                // Color and Rect values.
                fromF = Num("from", 0f, args);
                toF = Num("to", 0f, args);
                break;
            default:
                from = local ? tr.localEulerAngles : tr.eulerAngles;
                if (type == "rotate") to = Target("rotation", from, false);
                else if (type == "rotateby") to = from + Target("amount", Vector3.zero, false) * 360f;
                else if (type == "look" || type == "lookfrom") to = Axis(Quaternion.LookRotation(LookPoint() - tr.position).eulerAngles);
                else to = Target("amount", Vector3.zero, false);
                if (type == "rotate" || type == "look" || type == "lookfrom")
                    to = from + new Vector3(Mathf.DeltaAngle(from.x, to.x), Mathf.DeltaAngle(from.y, to.y), Mathf.DeltaAngle(from.z, to.z));
                if (type == "lookfrom") { Vector3 f = from; from = to; to = f; }
                break;
        }
        time = Num("time", 1f, args);
        if (args["speed"] != null) time = Vector3.Distance(from, to) / Num("speed", 1f, args);
    }

    // "key" as a Vector3 or a Transform, else "x"/"y"/"z" over the current value.
    private Vector3 Target(string key, Vector3 current, bool scale)
    {
        object v = args[key];
        if (v is Vector3) return (Vector3)v;
        Transform t = v as Transform;
        if (t != null) return scale ? t.localScale : key == "rotation" ? t.eulerAngles : t.position;
        return new Vector3(Num("x", current.x, args), Num("y", current.y, args), Num("z", current.z, args));
    }

    private Vector3 LookPoint()
    {
        object v = args["looktarget"];
        return v is Transform ? ((Transform)v).position : (Vector3)v;
    }

    // "axis" keeps the turn to one axis: the others stay as they are.
    private Vector3 Axis(Vector3 e)
    {
        string axis = args["axis"] as string;
        if (axis == null) return e;
        Vector3 now = transform.eulerAngles;
        return new Vector3(axis == "x" ? e.x : now.x, axis == "y" ? e.y : now.y, axis == "z" ? e.z : now.z);
    }

    private void Apply(float p)
    {
        float e = Ease(Parse(args["easetype"], EaseType.linear), reverse ? 1f - p : p);
        Transform tr = transform;
        object update = args["onupdateparams"];
        switch (type)
        {
            case "move":
                if (local) tr.localPosition = Vector3.Lerp(from, to, e); else tr.position = Vector3.Lerp(from, to, e);
                if (args["looktarget"] != null && LookPoint() != tr.position) tr.LookAt(LookPoint());
                break;
            case "scale":
                tr.localScale = Vector3.Lerp(from, to, e);
                break;
            case "value":
                update = Mathf.Lerp(fromF, toF, e);
                break;
            case "punch":
            case "shake":
                Vector3 r = type == "punch" ? to * Mathf.Sin(e * Mathf.PI * 4f)
                    : new Vector3(UnityEngine.Random.Range(-to.x, to.x), UnityEngine.Random.Range(-to.y, to.y), UnityEngine.Random.Range(-to.z, to.z));
                SetEuler(from + r * (1f - e));
                break;
            default:
                SetEuler(Vector3.Lerp(from, to, e));
                break;
        }
        Send("onupdate", update);
    }

    private void SetEuler(Vector3 e)
    {
        if (local) transform.localEulerAngles = e; else transform.eulerAngles = e;
    }

    private void Send(string key, object value)
    {
        string method = args[key] as string;
        if (method == null) return;
        GameObject target = args[key + "target"] != null ? (GameObject)args[key + "target"] : gameObject;
        if (!target) return;
        if (value == null) target.SendMessage(method, SendMessageOptions.DontRequireReceiver);
        else target.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
    }

    private static T Parse<T>(object v, T d) where T : struct
    {
        if (v == null) return d;
        return v is string ? (T)Enum.Parse(typeof(T), (string)v) : (T)v;
    }

    private static float Ease(EaseType ease, float t)
    {
        switch (ease)
        {
            case EaseType.easeInQuad: return t * t;
            case EaseType.easeOutQuad: return t * (2f - t);
            case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
            case EaseType.easeInCubic: return t * t * t;
            case EaseType.easeOutCubic: return 1f - (1f - t) * (1f - t) * (1f - t);
            case EaseType.easeInSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
            case EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
            case EaseType.easeInOutSine: return (1f - Mathf.Cos(t * Mathf.PI)) / 2f;
            case EaseType.easeInExpo: return t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
            case EaseType.easeInOutExpo: return t < 0.5f ? Ease(EaseType.easeInExpo, 2f * t) / 2f : 1f - Ease(EaseType.easeInExpo, 2f - 2f * t) / 2f;
            default: return t;
        }
    }
}
