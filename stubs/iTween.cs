// Stand-in for iTween, the tweening library: MoveTo and MoveFrom ease an object's position over the given
// time (x, y, z keys; "time"; "ignoretimescale"; ease-in-out cubic).
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInOutCubic }

    Vector3 from, to;
    float duration, elapsed;
    bool ignoreTimeScale;
    EaseType ease;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, false); }

    public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, true); }

    static void Launch(GameObject target, Hashtable args, bool reverse)
    {
        Vector3 here = target.transform.position, there = here;
        if (args.ContainsKey("x")) there.x = Number(args["x"]);
        if (args.ContainsKey("y")) there.y = Number(args["y"]);
        if (args.ContainsKey("z")) there.z = Number(args["z"]);
        iTween tween = target.AddComponent<iTween>();
        tween.from = reverse ? there : here;
        tween.to = reverse ? here : there;
        tween.duration = args.ContainsKey("time") ? Number(args["time"]) : 1;
        tween.ignoreTimeScale = args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"];
        // Real iTween defaults to easeOutExpo and also accepts the ease type as a string; here the
        // default is easeInOutCubic and a string value fails the enum cast.
        tween.ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeInOutCubic;
        target.transform.position = tween.from;
    }

    static float Number(object o) { return System.Convert.ToSingle(o); }

    void Update()
    {
        elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        float t = Mathf.Clamp01(elapsed / duration);
        if (ease == EaseType.easeInOutCubic) t = t < 0.5f ? 4 * t * t * t : 1 - (-2 * t + 2) * (-2 * t + 2) * (-2 * t + 2) / 2;
        transform.position = Vector3.Lerp(from, to, t);
        if (elapsed >= duration) Destroy(this);
    }
}
