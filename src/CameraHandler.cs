using UnityEngine;

/// <summary>
/// The game camera: it follows the target car at the height and distance the player set on the HUD.
/// </summary>
public class CameraHandler : MonoBehaviour
{
	public Transform Target;
	public float height;
	public float zDistance;

	void Start()
	{
		height = UserPrefs.height;
		zDistance = UserPrefs.distance;
	}

	void LateUpdate()
	{
		if (Target)
		{
			transform.position = Target.position + new Vector3(0, height, -zDistance);
			transform.rotation = Quaternion.LookRotation(Target.position - transform.position);
		}
	}
}
