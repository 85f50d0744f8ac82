/*
 * Runs the level-fail screen: Start logs a multiplayer or career fail event, shows an ad and fills
 * the score labels. The buttons then return to the main menu, reload the level through the loading
 * state, or hand over to a rewarded video for a revive. UserPrefs is saved on entry and again on
 * retry.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelCrashMenuLocalize : MonoBehaviour {
	
	private UIPanel hudPanel;
	public Text penalties, bestScore, currentScore;
    public GameObject youLooseImage, levelFailImage;

    void OnDestroy ()
	{
        
    }
	// Use this for initialization
	void Start () {

        // Multiplayer swaps the fail image for the lose image. Career logs both a design event and
        // a progression fail event tagged with the level number.
        if (UserPrefs.isMultiplayerMode)
        {
            GAManager.Instance.LogDesignEvent("MultiplayerMode:LevelFail");
            youLooseImage.SetActive(true);
            levelFailImage.SetActive(false);
        }
        else
        {
            GAManager.Instance.LogDesignEvent("CareerMode:LevelFailLevelNumber:" + UserPrefs.currentLevel);
            GAManager.Instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Fail, "LevelFail", "CareerMode", "LevelNumber" + UserPrefs.currentLevel, 0);
        }

		AdsManager.Instance.ShowOverAll ();
		// Unity's bool test on a component skips score labels that were not assigned in the
		// inspector.
		if(bestScore)
		{
			bestScore.text = string.Empty + UserPrefs.highScore;
		}
		if(currentScore)
		{
			currentScore.text = string.Empty + UserPrefs.currentScore;
		}
		UserPrefs.Save ();
	}
	
	void OnEnable()
	{

	}
	

	
	// Update is called once per frame
	void Update () {}

    public void bttnContinue()
    {
        AdsManager.Instance.startTiming = false;
        GameManager.Instance.ChangeState(GameManager.GameState.SHOWAD);
        // adCounter is increased only on this path, not on retry or revive.
        UserPrefs.adCounter++;
        Resources.UnloadUnusedAssets();
        // Sound is unmuted before leaving for the main menu, and only when the player has it
        // switched on.
        if (UserPrefs.isSound)
        {
            GameManager.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);
        }
        GameManager.Instance.ChangeState(GameManager.GameState.GAMEPLAYEXIT);
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
        
        
    }

    public void bttnRetry()
    {
        GameManager.Instance.ChangeState(GameManager.GameState.SHOWAD);
        GAManager.Instance.LogDesignEvent("CareerMode:RetryLevelNumber:" + UserPrefs.currentLevel);
        UserPrefs.Save();
        Time.timeScale = 1f;
        SubMenusManager.Instance.DestroyHud();
        Resources.UnloadUnusedAssets();
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
        StartCoroutine(MenuManager.Instance.LoadScene(1f));
    }

    public void btnRevive()
    {
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.REVIVE);
        AdsManager.Instance.ShowRewardedVideo();
        // The menu removes itself right after the video request, and Unity destroys it at the end
        // of the frame.
        Destroy(gameObject);
    }
}
