using UnityEngine;

/// <summary>
/// Keeps the ranks of the player's car and the AI cars (1 is ahead) as they move along the road, and
/// tells where the last car is.
/// </summary>
public class CarRankPooler : MonoBehaviour
{
	public static CarRankPooler _instance;

	private CarMove player;
	private AICarMove[] aiCars;

	void Awake()
	{
		_instance = this;
	}

	void Start()
	{
		player = FindObjectOfType<CarMove>();
		aiCars = FindObjectsOfType<AICarMove>();
	}

	void Update()
	{
		player.rank = RankOf(player.transform);
		foreach (AICarMove aiCar in aiCars)
		{
			aiCar.rank = RankOf(aiCar.transform);
		}
	}

	/// <summary>
	/// One more than the number of cars further along the road.
	/// </summary>
	int RankOf(Transform car)
	{
		int rank = player.transform.position.z > car.position.z ? 2 : 1;
		foreach (AICarMove aiCar in aiCars)
		{
			if (aiCar.transform.position.z > car.position.z)
			{
				rank++;
			}
		}
		return rank;
	}

	public Vector3 getLastPositon()
	{
		Vector3 last = player.transform.position;
		foreach (AICarMove aiCar in aiCars)
		{
			if (aiCar.transform.position.z < last.z)
			{
				last = aiCar.transform.position;
			}
		}
		return last;
	}
}
