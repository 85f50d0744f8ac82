using System.Linq;
using UnityEngine;

public class CarRacePhotonDemo : MonoBehaviour
{
    public CarMoveMulti[] selectableVehicles;
    public int selectedCarIndex;

    public Transform[] spawnPoint;

    GameObject newVehicle;

    public void SelectVehicle(int index)
    {
        selectedCarIndex = UserPrefs.currentVehicle - 1;
    }

    public void Spawn(int id)
    {

        // Looks for a car this client already controls. Its pose becomes the spawn pose, so
        // respawning keeps the car where it was.
        CarMoveMulti[] carsList = GameObject.FindObjectsOfType<CarMoveMulti>();

        Vector3 pos = new Vector3();
        Quaternion rot = new Quaternion();

        if (carsList != null && carsList.Length > 0)
        {
            foreach (CarMoveMulti item in carsList)
            {
                if (item.canControl)
                {
                    pos = item.transform.position;
                    rot = item.transform.rotation;
                    break;
                }
            }
        }

        // A zero position means no controlled car was found, so the spawn point is picked by the
        // player's place by ID among those in the room. The lowest ID uses spawnPoint[0].
        if (pos == Vector3.zero)
        {
            Transform seat = spawnPoint[PhotonNetwork.playerList.Count(p => p.ID < id)];
            pos = seat.position;
            rot = seat.rotation;
        }

       

        rot.x = 0;
        rot.z = 0;

        //destroy local players, to not produce any garbage cars
        for (int i = 0; i < carsList.Length; i++)
        {
            if (carsList[i].canControl)
            {
                PhotonNetwork.Destroy(carsList[i].gameObject);
            }
        }

        //create new networked vehicle and assign the appropriate values for the Photon Networking
        newVehicle = PhotonNetwork.Instantiate("PhotonVehicles/" + selectableVehicles[selectedCarIndex].gameObject.name, pos + Vector3.up, rot, 0);
      
        newVehicle.GetComponent<CarMoveMulti>().canControl = true;
  


        //attach the Zombie Camera Follow to attach the camera to our vehicle
        if (FindObjectOfType<ZCameraFollow>())
        {
            FindObjectOfType<ZCameraFollow>().Target = newVehicle.transform;
          
        }
    }
}
