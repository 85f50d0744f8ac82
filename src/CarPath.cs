using UnityEngine;

/// <summary>
/// A path a car can be set to follow.
/// </summary>
public class CarPath : MonoBehaviour
{
}
