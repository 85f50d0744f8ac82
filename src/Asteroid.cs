/*
 * Drives a falling, spinning body: Awake copies inspector drag values onto the Rigidbody, then
 * every physics step pushes it downward and twists it about Z.
 */
using UnityEngine;

public class Asteroid : MonoBehaviour {

	private Rigidbody _rigidbody;

	public float rotationCoefficient;
	public float forceCoefficient;
	public float dragValue;
	public float AngularDragValue;
    public float downForceCoefficient;
    
	void Awake () {
		_rigidbody = GetComponent<Rigidbody>();
		_rigidbody.drag = dragValue;
		_rigidbody.angularDrag = AngularDragValue;
	}
	
	void FixedUpdate () {

        _rigidbody.AddForce(Vector3.down * downForceCoefficient * 0.7f, ForceMode.Impulse);

        // A fresh random factor between 0.7 and 1 each step makes the spin strength vary.
        _rigidbody.AddTorque(new Vector3(0f, 0f, 1f) * rotationCoefficient * Random.Range(0.7f, 1f));
	}
}
