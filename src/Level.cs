using UnityEngine;

/// <summary>
/// One level of the career: its time limit, its reward and where its finish line stands.
/// </summary>
public class Level : MonoBehaviour
{
	public float LevelTime = 60f;
	public int levelCompleteReward;
	public Transform endLine;
}
