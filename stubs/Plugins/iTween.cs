// Stand-in for iTween, the tweening library the scripts call. Written from the calls the scripts
// make: MoveTo (to x/y, along a path, or to a point, in world or, with "islocal", local space),
// ScaleTo and Stop. The object really moves or scales over game time, frame by frame, and on
// arrival the "oncomplete" message goes to "oncompletetarget" (the moved object when none is named).
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutElastic }

    Hashtable args;
    bool scale, local;
    List<Vector3> points = new List<Vector3>();
    Vector3 from;
    float duration, elapsed;
    int leg;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[((string)args[i]).ToLowerInvariant()] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        MoveTo(target, Hash("position", position, "time", time));
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, false); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, true); }

    /// <summary>Stops every tween on the object where it stands.</summary>
    public static void Stop(GameObject target)
    {
        foreach (iTween t in target.GetComponents<iTween>()) { t.enabled = false; Destroy(t); }
    }

    static void Launch(GameObject target, Hashtable args, bool scale)
    {
        foreach (iTween old in target.GetComponents<iTween>())
            if (old.scale == scale) { old.enabled = false; Destroy(old); }
        iTween t = target.AddComponent<iTween>();
        t.args = args;
        t.scale = scale;
        t.local = args.ContainsKey("islocal") && (bool)args["islocal"];
        Vector3 start = scale ? target.transform.localScale : t.local ? target.transform.localPosition : target.transform.position;
        t.from = start;
        if (args.ContainsKey("path")) t.points.AddRange((Vector3[])args["path"]);
        else if (args.ContainsKey("position")) t.points.Add((Vector3)args["position"]);
        else t.points.Add(new Vector3(Number(args, "x", start.x), Number(args, "y", start.y), Number(args, "z", start.z)));
        float length = 0;
        Vector3 p = start;
        foreach (Vector3 q in t.points) { length += Vector3.Distance(p, q); p = q; }
        t.duration = args.ContainsKey("speed") ? length / Number(args, "speed", 1) : Number(args, "time", 1);
    }

    static float Number(Hashtable h, string key, float def)
    {
        return h.ContainsKey(key) ? System.Convert.ToSingle(h[key]) : def;
    }

    void Update()
    {
        if (args == null) return;
        elapsed += Time.deltaTime;
        float t = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
        // The path's legs share the time by their count, which is enough for the game's paths.
        float along = t * points.Count;
        leg = System.Math.Min((int)along, points.Count - 1);
        Vector3 a = leg == 0 ? from : points[leg - 1];
        Vector3 value = t >= 1 ? points[points.Count - 1] : Vector3.Lerp(a, points[leg], along - leg);
        if (scale) transform.localScale = value; else if (local) transform.localPosition = value; else transform.position = value;
        if (t < 1) return;
        Hashtable done = args;
        args = null;
        Destroy(this);
        if (done.ContainsKey("oncomplete"))
        {
            GameObject target = done.ContainsKey("oncompletetarget") ? (GameObject)done["oncompletetarget"] : gameObject;
            target.SendMessage((string)done["oncomplete"], done.ContainsKey("oncompleteparams") ? done["oncompleteparams"] : null);
        }
    }
}
