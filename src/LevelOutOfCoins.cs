/*
 * Out-of-coins popup whose buttons go home by loading MenusScene, request a rewarded video, or
 * simply hide the popup.
 */
using UnityEngine;

public class LevelOutOfCoins : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void HomeButton()
    {
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
        Application.LoadLevel("MenusScene");
    }
    public void Okay()
    {
        // Destroy takes effect at the end of the frame, so the video request below still runs.
        Destroy(gameObject);
        AdsManager.Instance.ShowRewardedVideo();
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
