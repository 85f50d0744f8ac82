/*
 * Hides the ad message object at start when ads are switched off.
 */
using UnityEngine;

public class RemoveBanner : MonoBehaviour {

	void Start () {
        if (UserPrefs.isIgnoreAds) {
            addMessage.SetActive(false);
        }
	}
	
	void Update () {
	
	}

    public GameObject addMessage;



}
