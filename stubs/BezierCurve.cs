// Stand-in for the BezierCurve component: a chain of cubic segments (anchor, two handles, anchor, ...),
// relative to the object, and the point a fraction t along it.
using UnityEngine;

public class BezierCurve : MonoBehaviour
{
    public Vector3[] points;

    public Vector3 GetPointAt(float t)
    {
        int segments = (points.Length - 1) / 3;
        float s = Mathf.Clamp01(t) * segments;
        int i = Mathf.Clamp((int)s, 0, segments - 1);
        float u = s - i, v = 1 - u;
        Vector3 p = points[i * 3] * (v * v * v) + points[i * 3 + 1] * (3 * v * v * u) + points[i * 3 + 2] * (3 * v * u * u) + points[i * 3 + 3] * (u * u * u);
        return transform.position + p;
    }
}
