using UnityEngine;
using VacuumShaders.CurvedWorld;

/// <summary>
/// Bends the curved world by a random amount while the race runs, and straightens it on a crash.
/// </summary>
public class RandomizeCurveWorld : MonoBehaviour
{
	public CurvedWorld_Controller controller;
	public float maxBend = 5f;

	public void TurnOnCurvedWorld()
	{
		controller.bendHorizontal = Random.Range(-maxBend, maxBend);
		controller.bendVertical = Random.Range(-maxBend, maxBend);
	}

	public void TurnOffCurvedWorld()
	{
		controller.bendHorizontal = 0;
		controller.bendVertical = 0;
	}
}
