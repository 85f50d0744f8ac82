/*
 * Snaps each NOS particle object to the transform at the same index, once at start.
 */
using UnityEngine;

public class CarEffects : MonoBehaviour
{

	public Transform[] NOSparticlesTransforms;
	public GameObject[] NOSparticles;

	void Start()
	{
		for (int i = 0; i < NOSparticles.Length; i++)
		{
			NOSparticles[i].transform.position = NOSparticlesTransforms[i].position;
		}
	}

	void Update()
	{

	}


}
