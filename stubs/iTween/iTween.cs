// Stand-in for the iTween animation library: MoveTo, ScaleTo, FadeTo and ColorTo tween an object over the
// engine's frames to exactly the end value, then send "oncomplete" to "oncompletetarget" (else the object).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    enum Kind { Move, Scale, Color }

    Kind kind;
    Hashtable args;
    float elapsed, delay, time;
    bool begun;
    Vector3 from, to;
    Renderer[] renderers;
    Color[] fromColors;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }
    public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Color); }
    public static void ColorTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Color); }

    static void Launch(GameObject target, Hashtable args, Kind kind)
    {
        var tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.time = Number(args, "time", 1f);
        tween.delay = Number(args, "delay", 0f);
    }

    static float Number(Hashtable args, string key, float otherwise)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
    }

    void Begin()
    {
        begun = true;
        if (kind == Kind.Color)
        {
            renderers = GetComponentsInTree();
            fromColors = Array.ConvertAll(renderers, r => r.material.color);
            return;
        }
        from = kind == Kind.Move ? transform.position : transform.localScale;
        to = args["position"] is Vector3 p ? p : new Vector3(Number(args, "x", from.x), Number(args, "y", from.y), Number(args, "z", from.z));
    }

    Renderer[] GetComponentsInTree()
    {
        var found = new System.Collections.Generic.List<Renderer>();
        Collect(transform, found);
        return found.ToArray();
    }

    static void Collect(Transform t, System.Collections.Generic.List<Renderer> found)
    {
        var r = t.gameObject.GetComponent<Renderer>();
        if (r != null) found.Add(r);
        foreach (Transform child in t) Collect(child, found);
    }

    /// <summary>
    /// Progress is applied linearly here and any "easetype" is ignored, while the real iTween eases
    /// with easeOutExpo unless told otherwise. "looptype" is also ignored, so nothing repeats.
    /// </summary>
    void Apply(float p)
    {
        if (kind == Kind.Move) transform.position = Vector3.Lerp(from, to, p);
        else if (kind == Kind.Scale) transform.localScale = Vector3.Lerp(from, to, p);
        else
            for (int i = 0; i < renderers.Length; i++)
            {
                var c = fromColors[i];
                var end = new Color(Number(args, "r", c.r), Number(args, "g", c.g), Number(args, "b", c.b), Number(args, "a", Number(args, "alpha", c.a)));
                renderers[i].material.color = Color.Lerp(c, end, p);
            }
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        if (!begun) Begin();
        float p = time <= 0 ? 1 : (elapsed - delay) / time;
        Apply(Mathf.Clamp01(p));
        if (p < 1) return;
        Destroy(this);
        if (args["oncomplete"] is string method)
            ((args["oncompletetarget"] as GameObject) ?? gameObject).SendMessage(method, args["oncompleteparams"]);
    }
}
