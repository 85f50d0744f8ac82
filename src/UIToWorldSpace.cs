using UnityEngine;

public class UIToWorldSpace : MonoBehaviour {

	public  Transform target;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		Vector3 viewportPos;

		// Viewport coordinates run 0 to 1 across the main camera, and the result is written back
		// as a world position every frame.
		viewportPos = Camera.main.WorldToViewportPoint (transform.position);
		transform.position = viewportPos;

	}
}
