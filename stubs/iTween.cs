// Stand-in for iTween, the tween library: Hash and MoveTo only. Not iTween's code: the object moves
// in a straight line to the given x/y/z (keys in any case; "islocal" for the local position) over
// "time" seconds, one step a frame.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 from, to;
    bool local;
    float time, elapsed;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
        tween.local = args["islocal"] is bool b && b;
        tween.from = tween.local ? target.transform.localPosition : target.transform.position;
        tween.to = new Vector3(Axis(args, "x", tween.from.x), Axis(args, "y", tween.from.y), Axis(args, "z", tween.from.z));
        tween.time = args["time"] == null ? 1f : Convert.ToSingle(args["time"]);
        tween.elapsed = 0;
    }

    static float Axis(Hashtable args, string key, float current)
    {
        return args[key] == null ? current : Convert.ToSingle(args[key]);
    }

    void Update()
    {
        if (elapsed >= time) return;
        elapsed = Mathf.Min(elapsed + Time.deltaTime, time);
        Vector3 p = from + (to - from) * (elapsed / time);
        if (local) transform.localPosition = p;
        else transform.position = p;
    }
}
