using UnityEngine;

/// <summary>
/// The on-screen steering wheel of the HUD.
/// </summary>
public class steering : MonoBehaviour
{
}
