using UnityEngine;

/// <summary>
/// Starts and stops the race: the cars listen to OnGameStart and OnGameStop.
/// </summary>
public class SpawnManager : MonoBehaviour
{
	public delegate void GameEvent();

	public static event GameEvent OnGameStart;
	public static event GameEvent OnGameStop;

	public void StartTheGame()
	{
		if (OnGameStart != null)
		{
			OnGameStart();
		}
	}

	public void GameStop()
	{
		if (OnGameStop != null)
		{
			OnGameStop();
		}
	}
}
