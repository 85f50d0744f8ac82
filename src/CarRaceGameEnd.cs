using UnityEngine;

public class CarRaceGameEnd : MonoBehaviour
{
    public CarRacePhotonManager manager;
    public GameObject endCam;
    void OnTriggerEnter(Collider other)
    {
        Debug.Log(other.gameObject.name);
        // This client's own car reaching this trigger is frozen and declared winner. An opponent car,
        // or another player's car, reaching it ends the race as crashed and leaves the room.
        if (other.gameObject.tag == "Player" && other.gameObject.GetComponent<PhotonView>().isMine)
        {
            other.gameObject.GetComponent<CarMoveMulti>().canControl = false;
            other.gameObject.GetComponent<CarMoveMulti>().SetWinner();
            endCam.SetActive(true);
        }
        else if (other.gameObject.tag == "OpponentCar" || other.gameObject.tag == "Player")
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.CRASHED);

            PhotonNetwork.Disconnect();

        }
    }
}
