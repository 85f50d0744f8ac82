/*
 * Runs the career and multiplayer level-complete screen: OnEnable picks one of two panels by level
 * number, and Start logs analytics, hides the HUD, shows an ad and writes the distance. Unless the
 * screen was reopened from the double-reward state, Start also pays the coin reward and advances
 * the unlock progress in UserPrefs. StartCoinsCounter animates the same reward amount upward and
 * then calls ActivateButtons, which decides which navigation buttons appear. The button handlers
 * read the saved unlock progress to pick the next level or to return to the menu.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class LevelCompleteMenuLocalize : MonoBehaviour
{
    public GameObject freeCoins;

    public GameObject YouWonImage;
    public GameObject completedImage;

    public Text levelCompleteCash, timeBonusCash, totalCash, distanceCovered;
    public GameObject nextBtn, homeBtn1, homebtn2, homebtn3;
    public GameObject Star1Filled, Star2Filled, Star3Filled;
    /// <summary>
    /// When set, OnDestroy turns UserPrefs.isSound back on and clears the flag.
    /// </summary>
    private bool isSoundChanged = false;

    public GameObject panel1, panel2;
    public GameObject CoinsPanel, DistancePanel;

    void OnDestroy()
    {
        if (isSoundChanged)
        {
            isSoundChanged = false;
            UserPrefs.isSound = true;
        }
    }

    void OnEnable()
    {
        {
         
            // The else pairs with the level check, not with this one, so in multiplayer mode
            // neither panel changes. Career levels below 25 show panel1, and level 25 and up show
            // panel2.
            if(!UserPrefs.isMultiplayerMode)
            if (UserPrefs.currentLevel < 25)
            {
                panel1.SetActive(true);
                panel2.SetActive(false);
            }
            else
            {
                panel2.SetActive(true);
                panel1.SetActive(false);
            }

        }

    }

    // Use this for initialization
    void Start()
    {
        if (AdsManager.Instance.isRewardedVideoLoaded())
        {
        }
        // Reopened after the double-reward video, the screen pays, logs and unlocks nothing again.
        bool reopened = GameManager.Instance.GetPreviousGameState() == GameManager.GameState.DOUBLEREWARD;

        if (UserPrefs.isMultiplayerMode)
        {
            if (!reopened)
                GAManager.Instance.LogDesignEvent("MultiplayerMode:LevelComplete");
            YouWonImage.SetActive(true);
            completedImage.SetActive(false);
            homeBtn1.SetActive(false);
            homebtn2.SetActive(false);
            nextBtn.SetActive(false);
            homebtn3.SetActive(true);
        }
        else if (!reopened)
        {
            GAManager.Instance.LogDesignEvent("CareerMode:LevelCompletedLevelNumber:" + UserPrefs.currentLevel);
            GAManager.Instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Complete, "LevelComplete", "CareerMode", "LevelNumber" + UserPrefs.currentLevel, 0);
        }

        SubMenusManager.Instance.DisableHud();
        AdsManager.Instance.ShowOverAll();
        // Distance is the level's time scaled by 500, so a LevelTime of 2 shows "1000 KM". This
        // runs before the reopened check, so the label is filled either way.
        distanceCovered.text = (RocketGameplayManager.Instance.levelsManagerScript.currentLevel.LevelTime * 500f) +" KM";
        if (reopened) return;
        // The reward is 400 plus 10 per level number, so level 3 pays 430. CoinsCounter counts up
        // to this same figure, so the two formulas must change together.
        UserPrefs.totalCoins = UserPrefs.totalCoins + 400 + UserPrefs.currentLevel * 10;
        UserPrefs.Save();
        GameManager.Instance.AddCoins(UserPrefs.CoinsToAdd);

   

        // Episodes are 1-based, so episode 1 uses index 0. Progress advances only when the
        // finished level is the highest unlocked one, so replaying an earlier level unlocks
        // nothing.
        if (UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1] == UserPrefs.currentLevel)
        {
            UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1]++;
        }

        // Finishing any level from 4 upward sets the second entry of the episode array, which is
        // saved with the level progress below.
        if (UserPrefs.currentLevel >= 4)
        {
            UserPrefs.episodeUnlockArray[1] = true;
        }
        UserPrefs.Save();
    }

    public void bttnContinueClicked()
    {
        GameManager.Instance.ChangeState(GameManager.GameState.SHOWAD);
        SoundManager.Instance.StopLevelCompleteSound();
        // The next level is the saved unlock entry. After Start's increment this is the level
        // after the one just finished, and finishing an older level jumps straight to the highest
        // unlocked level.
        UserPrefs.currentLevel = UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1];
        UserPrefs.Save();
        Resources.UnloadUnusedAssets();
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
        StartCoroutine(MenuManager.Instance.LoadScene(1f));
    }

    public void bttnHomeClicked()
    {
        AdsManager.Instance.startTiming = false;
        // An unlock entry of 22 is reset to 1 before leaving. This is the same value for which
        // ActivateButtons hides Next, and the reset is saved below.
        if (UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1] == 22)
        {
            UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1] = 1;
        }
        GameManager.Instance.ChangeState(GameManager.GameState.SHOWAD);
        SubMenusManager.Instance.DestroyHud();
        Resources.UnloadUnusedAssets();
        UserPrefs.Save();
        GameManager.Instance.ChangeState(GameManager.GameState.GAMEPLAYEXIT);
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
    }



    public void bttnTweetPressed()
    {
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.TWEETDAILOG);
    }


    private void playAnimationOnLabels()
    {
        // Each label slides in from 10 units right of its current x, over 0.5 and 0.7 seconds.
        // ignoretimescale lets the slide play while Time.timeScale is 0.
        iTween.MoveFrom(levelCompleteCash.gameObject, iTween.Hash("x", levelCompleteCash.gameObject.transform.position.x + 10, "time", .5, "ignoretimescale", true, "easetype", iTween.EaseType.easeInOutCubic));
        iTween.MoveFrom(timeBonusCash.gameObject, iTween.Hash("x", timeBonusCash.gameObject.transform.position.x + 10, "time", .7, "ignoretimescale", true, "easetype", iTween.EaseType.easeInOutCubic));
    }


    private void setEpisodeMessage()
    {
        string tempString = string.Empty;
    }


    public void bttnRetry()
    {
        GameManager.Instance.ChangeState(GameManager.GameState.SHOWAD);
        UserPrefs.Save();
        Time.timeScale = 1f;
        SubMenusManager.Instance.DestroyHud();
        Resources.UnloadUnusedAssets();
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
        StartCoroutine(MenuManager.Instance.LoadScene(1f));
    }

    public void rewardedVideoDoubleCoins()
    {
        // This only changes state. When Start runs again with DOUBLEREWARD as the previous state,
        // the reward is not paid a second time.
        GameManager.Instance.ChangeState(GameManager.GameState.DOUBLEREWARD);
    }


    public void ActivateStatsPanels()
    {
        CoinsPanel.SetActive(true);
        // The label is cleared so the counter appears to start from empty.
        levelCompleteCash.text = string.Empty;
        DistancePanel.SetActive(true);
    }
    public void ActivateButtons()
    {
        SoundManager.Instance.PlayButtonAppearance();
        // A value of 22 in the current episode's unlock entry swaps Next and the first Home button
        // for homebtn3.
        if (UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1] == 22)
        {
            nextBtn.SetActive(false);
            homeBtn1.SetActive(false);
            homebtn3.SetActive(true);
        }
        else
        {
            nextBtn.SetActive(true);
            homeBtn1.SetActive(true);
            homebtn3.SetActive(false);
        }
    }

    /// <summary>
    /// The coroutine runs on this component, so it stops if the menu object is disabled or
    /// destroyed before counting ends.
    /// </summary>
    public void StartCoinsCounter()
    {
        StartCoroutine(CoinsCounter());
    }

    IEnumerator CoinsCounter()
    {

       int temp = 0;
        // This uses the same formula as Start's payout. The total is a multiple of 10, so temp
        // lands exactly on it: level 3 takes 43 steps to reach 430.
        int totalCashRecieved = 400 + UserPrefs.currentLevel * 10;
        while (temp < totalCashRecieved)
        {
            temp += 10;
            levelCompleteCash.text = temp.ToString();
            // Each step waits about 0.01 seconds of scaled game time and then plays a coin sound.
            yield return new WaitForSeconds(0.01f);
            SoundManager.Instance.PlayCoinSound();
        }
        // The buttons appear only after the count finishes.
        ActivateButtons();
    }
}
