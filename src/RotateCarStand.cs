/*
 * Turns its object about the y axis at 10 degrees per second.
 */
using UnityEngine;

public class RotateCarStand : MonoBehaviour {


	void Start () {
	
	}
    private float speed = 10f;
	void FixedUpdate () {
        transform.Rotate(0, Time.deltaTime * speed, 0);
	}
}
