using UnityEngine;

public class CurveFollow : MonoBehaviour
{
    public BezierCurve _curve;

    float time;

    // Start is called before the first frame update
    void Start() {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Progress grows 0.1 per second, so it reaches the clamped end after ten seconds.
        time += Time.deltaTime * 0.1f;
        transform.position = _curve.GetPointAt(Mathf.Clamp01(time));
        // Faces the point one frame further along the curve; at the clamped end the two coincide,
        // and the last heading stays.
        Vector3 ahead = _curve.GetPointAt(Mathf.Clamp01(time + Time.deltaTime * 0.1f)) - _curve.GetPointAt(Mathf.Clamp01(time));
        if (ahead != Vector3.zero) transform.rotation = Quaternion.LookRotation(ahead);
    }
}
