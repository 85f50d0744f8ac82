/*
 * Each vehicle button reads its GameObject name as a 1-based vehicle number and indexes
 * vehicleUnlockArray with that number minus one. An unlocked button hides its lock sprite on
 * Start. Clicking it stores the vehicle as the current one, logs the choice and plays the click
 * sound.
 */
using UnityEngine;

public class LevelSelectionMenuListnerNew : MonoBehaviour
{
	public LevelSelectionMenuManager vehicleMenuManager;
	public int currentPlayableCar;

	public GameObject lockedSprite, SelectedSprite;
	public GameObject lockedGameObject, SelectedGameObject;

	public static int CurrentCarClicked;

	// Use this for initialization
	void Start()
	{
		currentPlayableCar = UserPrefs.currentVehicle;
		RefreshStatus();
	}

	public void RefreshStatus()
	{
		// A button named "3" checks index 2; a name that is not a number makes int.Parse throw.
		if (UserPrefs.vehicleUnlockArray[int.Parse(name)-1])
		{
			if (lockedSprite != null)
			{
				lockedSprite.gameObject.SetActive(false);
			}
		}
	}
	// Update is called once per frame
	void Update()
	{
	}

	public void OnClick()
	{
		if (UserPrefs.vehicleUnlockArray[int.Parse(name) - 1])
		{
			// Static, so all buttons share it; it holds the last unlocked vehicle that was
			// clicked.
			CurrentCarClicked = int.Parse(name);
			// Stored 1-based, as GameManager and CarRacePhotonDemo read it: button "3" gives vehicle 3.
			UserPrefs.currentVehicle = CurrentCarClicked;
			SingeltonBase<GAManager>.Instance.LogDesignEvent("VehicleSelectionMenu:Vehicle" + UserPrefs.currentVehicle + ":Selected");

			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
		}
	}
}
