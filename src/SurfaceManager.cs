/*
 * Adds drag to a Player2-tagged rigidbody while it stays in this trigger, at a rate set by surface
 * type, and resets drag on exit.
 */
using UnityEngine;


public class SurfaceManager : MonoBehaviour
{
    public float surfaceType;
    [System.NonSerialized]
    public float friction;
    Rigidbody body;
    void Start()
    {

        // Only types 1 and 2 set friction; any other value leaves it 0.
        if (surfaceType == 1)
        {
            friction = 0.1f;
        }
        else if (surfaceType == 2)
        {
            friction = 0.5f;
        }

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider col)
    {

        if (col.transform.root.CompareTag("Player2"))
        {
            body = col.transform.root.GetComponent<Rigidbody>();
        }
    }
    void OnTriggerStay(Collider col)
    {

        if (col.transform.root.CompareTag("Player2"))
        {

            // Drag grows each step while at most 3, so it can overshoot: 2.9 + 0.5 = 3.4.
            if (body.drag <= 3)
            {
                body.drag = body.drag + friction;
            }
        }
    }
    void OnTriggerExit(Collider col)
    {
       
        if (col.transform.root.CompareTag("Player2"))
        {

            body.drag = 0.1f;

        }
    }
}
