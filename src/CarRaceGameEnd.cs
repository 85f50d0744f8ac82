using UnityEngine;

public class CarRaceGameEnd : MonoBehaviour
{
    public CarRacePhotonManager manager;
    public GameObject endCam;
    void OnTriggerEnter(Collider other)
    {
        Debug.Log(other.gameObject.name);
        // A player car reaching this trigger is frozen and declared winner. An opponent car
        // reaching it ends the race as crashed and leaves the room.
        if (other.gameObject.tag == "Player")
        {
            other.gameObject.GetComponent<CarMoveMulti>().canControl = false;
            other.gameObject.GetComponent<CarMoveMulti>().SetWinner();
            endCam.SetActive(true);
        }
        else if (other.gameObject.tag == "OpponentCar")
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.CRASHED);

            PhotonNetwork.Disconnect();

        }
    }
}
