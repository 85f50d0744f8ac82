// Stand-in for Unity's standard-asset SmoothFollow camera script; the game only looks it up.
using UnityEngine;

public class SmoothFollow : MonoBehaviour { }
