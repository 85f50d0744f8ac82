/*
 * Syncs one networked car between clients. In Awake, the owning client gets the camera follow, the
 * curved world pivot and control, and other clients get neither. The owner streams speed,
 * steering, position, rotation and velocity. Remote copies store these with the receive time. Each
 * FixedUpdate they extrapolate the position by velocity, ease toward it or snap when far off, and
 * pass speed and steering to CarMoveMulti.
 */
using UnityEngine;
using VacuumShaders.CurvedWorld;

[RequireComponent(typeof(PhotonView))]
public class CarRacePhotonNetwork : Photon.MonoBehaviour
{
    private CarMoveMulti carController;
   
    private Rigidbody rigid;
    private SmoothFollow cameraCarRace;

    private Vector3 correctPlayerPos;
    private Quaternion correctPlayerRot;
    private Vector3 currentVelocity;
    float updateTime;

 

    private float fwdSpeed;

    private float horizontalMovement;
    CurvedWorld_Controller currentController;



    void Awake()
    {
      currentController = GameObject.FindObjectOfType<CurvedWorld_Controller>();
        

        carController = GetComponent<CarMoveMulti>();

        rigid = GetComponent<Rigidbody>();
        cameraCarRace = GetComponent<SmoothFollow>();

        if (photonView.isMine)
        {


                if (cameraCarRace)
            {
                cameraCarRace.enabled = true;
            }

            currentController.pivotPoint = this.transform;
            carController.canControl = true;
        }

        else
        {
            if (cameraCarRace)
            {
                cameraCarRace.enabled = false;
            }
           
            carController.canControl = false;
        }


        // The view ID is appended so each networked car's name differs.
        gameObject.name = gameObject.name + photonView.viewID;

    }

    public void FixedUpdate()
    {

        if (!photonView.isMine)
        {
            // Extrapolates from the last update, so position z 100 and velocity z 20 read 0.1
            // seconds ago give z 102.
            Vector3 nextPlayerPosition = correctPlayerPos + currentVelocity * (Time.time - updateTime);

            // Within 15 units the car closes five times deltaTime of the gap each step, a tenth at
            // a 0.02 second step. Farther away it snaps.
            if (Vector3.Distance(transform.position, correctPlayerPos) < 15f)
            {
                //Move our position a step closer to the next one, close the gap between the two over time
                transform.position = Vector3.Lerp(transform.position, nextPlayerPosition, Time.deltaTime * 5);

                transform.rotation = Quaternion.Lerp(transform.rotation, correctPlayerRot, Time.deltaTime * 5);
            }
            else
            {
                transform.position = correctPlayerPos;
                transform.rotation = correctPlayerRot;
            }



            carController.fwdSpeed = fwdSpeed;
            carController.horizontalMovement = horizontalMovement;
        }
    }

    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            // The read order below must match this write order.
            stream.SendNext(carController.fwdSpeed);
            stream.SendNext(carController.horizontalMovement);
            stream.SendNext(transform.position);
            stream.SendNext(transform.rotation);
            stream.SendNext(rigid.velocity);

        }
        else
        {
             fwdSpeed = (float)stream.ReceiveNext();
            horizontalMovement = (float)stream.ReceiveNext();
            correctPlayerPos = (Vector3)stream.ReceiveNext();
            correctPlayerRot = (Quaternion)stream.ReceiveNext();
            currentVelocity = (Vector3)stream.ReceiveNext();
            updateTime = Time.time;
        }
    }
}
