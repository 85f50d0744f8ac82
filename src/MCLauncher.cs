/*
 * Serializable data only: an obstacle prefab, its position and rotation, start and end
 * frequencies, a start delay, a min-max launch window and lonely-hurdle settings.
 */
using System;
using UnityEngine;

[Serializable]
public struct MCLauncher
{
    public float StartFrequency;
    public float EndFrequency;
    public Vector3 position;
    public Vector3 rotation;
    public float StartDelay;
    public GameObject ObstaclePrefab;
    public float MinTimeToLaunch;
    public float MaxTimeToLaunch;
    public bool isLonelyHurdle;
    public float LonelyTime;
}
