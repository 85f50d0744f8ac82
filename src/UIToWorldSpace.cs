using UnityEngine;

public class UIToWorldSpace : MonoBehaviour {

	public  Transform target;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		Vector3 viewportPos;

		// Viewport coordinates run 0 to 1 across the main camera; the target's are turned into the
		// screen point where this UI element sits, every frame.
		viewportPos = Camera.main.WorldToViewportPoint (target.position);
		transform.position = Camera.main.ViewportToScreenPoint (viewportPos);

	}
}
