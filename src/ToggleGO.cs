/*
 * Activates every listed GameObject when an object tagged Player2 enters this trigger; nothing
 * here deactivates them.
 */
using UnityEngine;

public class ToggleGO : MonoBehaviour {

	public GameObject[] objects;

	// Use this for initialization
	void Start () 
	{

	}
	
	void OnTriggerEnter(Collider collisionInfo) 
	{
		if (collisionInfo.gameObject.tag.Equals("Player2")) 
		{
			foreach (GameObject gameObject in objects)
			{
				gameObject.SetActive(true);
			}
		}
	}
}
