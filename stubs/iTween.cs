// Stand-in for the iTween plug-in, written from the game's calls (not iTween's code): each tween is
// a script added to the tweened object that runs on scaled time, linear whatever the "easeType",
// and sends "oncomplete" to "oncompletetarget" (else to the tweened object) when it ends.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    enum Kind { MoveTo, MoveBy, RotateBy, LookTo, FadeTo }

    Kind kind;
    Hashtable args;
    float delay, duration, elapsed;
    bool begun, stopped;
    Vector3 from, to, turned;
    Quaternion fromRotation, toRotation;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        // An odd trailing argument is silently dropped here, whereas iTween's Hash logs an error
        // and returns null.
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    /// <summary>"position": a Vector3 or a Transform; "speed" (units/s) wins over "time" (default 1 s).</summary>
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.MoveTo, args); }

    /// <summary>"x", "y", "z": the offset.</summary>
    public static void MoveBy(GameObject target, Hashtable args) { Launch(target, Kind.MoveBy, args); }

    /// <summary>"x", "y", "z" in whole turns; "speed" in degrees/s or "time"; "loopType" "loop" repeats.</summary>
    public static void RotateBy(GameObject target, Hashtable args) { Launch(target, Kind.RotateBy, args); }

    /// <summary>"looktarget": a Transform or a Vector3.</summary>
    public static void LookTo(GameObject target, Hashtable args) { Launch(target, Kind.LookTo, args); }

    public static void LookTo(GameObject target, Vector3 looktarget, float time) { LookTo(target, Hash("looktarget", looktarget, "time", time)); }

    /// <summary>"alpha" of the Renderer's material colour.</summary>
    public static void FadeTo(GameObject target, Hashtable args) { Launch(target, Kind.FadeTo, args); }

    /// <summary>Drops the object's tweens with no callback.</summary>
    public static void Stop(GameObject target)
    {
        foreach (Component c in target.components.ToArray())
        {
            iTween tween = c as iTween;
            if (tween == null) continue;
            tween.stopped = true;
            Destroy(tween);
        }
    }

    static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.delay = Number("delay", 0, args);
    }

    static float Number(string key, float otherwise, Hashtable args)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
    }

    static Vector3 Point(object value)
    {
        return value is Transform ? ((Transform)value).position : (Vector3)value;
    }

    void Begin()
    {
        elapsed = 0;
        turned = Vector3.zero;
        float time = Number("time", 1, args);
        Vector3 amount = new Vector3(Number("x", 0, args), Number("y", 0, args), Number("z", 0, args));
        switch (kind)
        {
            case Kind.MoveTo:
            case Kind.MoveBy:
                from = transform.position;
                to = kind == Kind.MoveTo ? Point(args["position"]) : from + amount;
                duration = args.ContainsKey("speed") ? Vector3.Distance(from, to) / Number("speed", 1, args) : time;
                break;
            case Kind.RotateBy:
                to = amount * 360;
                float largest = Math.Max(Math.Abs(to.x), Math.Max(Math.Abs(to.y), Math.Abs(to.z)));
                duration = args.ContainsKey("speed") ? largest / Number("speed", 1, args) : time;
                break;
            case Kind.LookTo:
                fromRotation = transform.rotation;
                toRotation = Quaternion.LookRotation(Point(args["looktarget"]) - transform.position);
                duration = time;
                break;
            case Kind.FadeTo:
                // Only this object's own Renderer fades here, while iTween's FadeTo also fades the
                // children's renderers unless "includechildren" is false.
                from.x = GetComponent<Renderer>().material.color.a;
                to.x = Number("alpha", 0, args);
                duration = time;
                break;
        }
    }

    void Update()
    {
        if (stopped) return;
        if (!begun)
        {
            delay -= Time.deltaTime;
            if (delay > 0) return;
            begun = true;
            Begin();
        }
        elapsed += Time.deltaTime;
        float f = duration <= 0 ? 1 : Mathf.Clamp(elapsed / duration, 0, 1);
        switch (kind)
        {
            case Kind.MoveTo:
            case Kind.MoveBy:
                transform.position = Vector3.Lerp(from, to, f);
                break;
            case Kind.RotateBy:
                Vector3 step = to * f - turned;
                transform.Rotate(step.x, step.y, step.z);
                turned = to * f;
                break;
            case Kind.LookTo:
                transform.rotation = Quaternion.Slerp(fromRotation, toRotation, f);
                break;
            case Kind.FadeTo:
                Material material = GetComponent<Renderer>().material;
                material.color.a = from.x + (to.x - from.x) * f;
                break;
        }
        if (f < 1) return;
        if ((args["loopType"] as string) == "loop")
        {
            Begin();
            return;
        }
        stopped = true;
        Destroy(this);
        if (args.ContainsKey("oncomplete"))
        {
            GameObject target = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
            target.SendMessage((string)args["oncomplete"]);
        }
    }
}
