using UnityEngine;

/// <summary>
/// Player car of the online race. It drives and steers only while canControl is set; a remote copy is
/// moved by CarRacePhotonNetwork, which feeds it the owner's speed and steering.
/// </summary>
public class CarMoveMulti : MonoBehaviour
{
	public bool canControl;
	public float fwdSpeed = 20f;
	public float horizontalMovement;
	public bool isWinner;

	void Update()
	{
		if (!canControl)
			return;

		horizontalMovement = CnControls.CnInputManager.GetAxis("Horizontal");
		transform.Translate(Vector3.forward * fwdSpeed * Time.deltaTime);
		transform.Translate(transform.right * horizontalMovement * 0.6f * Time.deltaTime, Space.World);

		// Keeps the car between x = -5 and x = 5, as on the career road.
		transform.position = new Vector3(Mathf.Clamp(transform.position.x, -5, 5), transform.position.y, transform.position.z);
	}

	/// <summary>
	/// This player reached the finish first: the race is won.
	/// </summary>
	public void SetWinner()
	{
		isWinner = true;
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELSUCCESSSOUND, GameManager.GameState.LEVELCOMPLETE);
		PhotonNetwork.Disconnect();
	}
}
