/*
 * Serializable record pairing an obstacle kind from the nested enum with its GameObject and
 * default position, force and torque; it holds values only.
 */
using System;
using UnityEngine;

[Serializable]
public struct Obstacle
{
    public ObstacleName obstacleName;
    public GameObject obstacleGameObject;
    public Vector3 defaultPosition;
    public Vector3 defaultForce;
    public Vector3 defaultTorque;

    public enum ObstacleName
    {
        Asteroid,
        BlockHole,
        WhiteHole,
        DyingStar,
        DeadSatellite,
        Comet,
        Meteor
    }
}
