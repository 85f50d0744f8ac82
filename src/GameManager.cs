/*
 * Keeps the game's screen state machine, coin balance, coin-pack purchase results and
 * rewarded-video outcomes, storing persistent values through UserPrefs. Every screen change goes
 * through ChangeState, which records the previous state, requests an ad, runs the rate-us check
 * and hands the final state to SubMenusManager. End-of-race states are first diverted to a
 * full-screen promotion in CPCategory and replayed by SwitchBackToBeforeCPState. Rewarded-video
 * callbacks choose their reward from the current state, then return to the previous state.
 */
using UnityEngine;
using System;
using System.Globalization;
using UnityEngine.UI;

public class GameManager : SingeltonBase<GameManager> {

    #region StateMachine
    public enum GameState
    {
        INTRO, MAINMENU, EPISODEMENU, MODESELECTIONMENU, VEHICLESELECTIONMENU, CRASHED, GAMEOVER, TIMEOVER, PAUSED, GAMEPLAY, RATEUS, LEVELENJOY, OUTOFCOINS, STORE, LEVELCOMPLETE,
        LEVELSKIP, LEVELSETTINGS, LEVELSHOP, LEVELEXIT, EPISODEUNLOCK, LOADING, REWARDMENU, UNLOCKMODES, UNLOCKALL, UNLOCKALLLEVELS, LOCKEDVEHICLEUNLOCK, OUTOFCOINSENGINEUPGRADE, OUTOFCOINSSTEERINGUPGRADE, OUTOFCOINSBRAKESUPGRADE,
        OUTOFCOINSTYRESUPGRADE, OUTOFCOINSWHEELUPGRADE, OUTOFCOINSHANDLINGUPGRADE, CONFIRMENGINEUPGRADE, CONFIRMSTEERINGUPGRADE, CONFIRMBRAKESUPGRADE, CONFIRMTYRESUPGRADE, CONFIRMCOLORUPGRADE, CONFIRMWHEELUPGRADE, CONFIRMHANDLINGUPGRADE, VEHICLEUNLOCK,
        VEHICLENOTUNLOCKED, DISABLEHUD, LEVELCONTINUE, GAMEPLAYEXIT, TWEETDAILOG, SHOWAD, NEWEPISODEUNLOCKED, LEVELSELECTIONMENU, LEVELSELECTION_SCROLLABLE, NOREWARD, REWARDEDVIDEO, NEWVEHICLEUNLOCKED,
        MODEUNLOCKED, EPISODELOCKED, FREECOINS, DOUBLEREWARD, LEVELNOTUNLOCKED, REVIVE, LEVELOUTOFTIME, CPCategory, Null
    }

    public enum SoundState
    {
        BUTTONCLICKSOUND, LEVELFAILSOUND, LEVELSUCCESSSOUND, POPUPSOUND, VEHICLECRASHSOUND, VEHICLESTARTSOUND, MUTESOUND, MUTEMUSIC, UNMUTESOUND, UNMUTEMUSIC, IAPSUCCESSSOUND, APPLAUSESOUND,
        WATERSPLASHSOUND, IAPORUPGRADESUCCESSSOUND, COINSADD, COINSDEDUCT, SHOUTSOUND, EXPLODE, PICKaTHING, COIN, FIREWORKS, CRASH, BUMP, NONE
    }

    public delegate void StateHandler(GameState state);

    /// <summary>
    /// Holds the state that was current before the last SetGameState call; the rate-us check, the
    /// level counter and the return after a rewarded video all read it.
    /// </summary>
    private GameState previousGameState;
    private GameState currentGameState;
    private SoundState currentSoundState;
    public enum TapDaqRewardedAdsStatus {LOADED, DISPLAYED, FINISHED, SKIPPED, FAILED};

    /// <summary>
    /// The end-of-race state and sound held while the promotion is open, replayed together by
    /// SwitchBackToBeforeCPState.
    /// </summary>
    private GameState beforeCPState;
    private SoundState beforeCPStateSound;

    /// <summary>
    /// Once true, later end-of-race states skip the promotion; it is reset only in Start, so the
    /// promotion appears at most once per run of this component.
    /// </summary>
    public bool CPShown = false;
    public bool CPFallBack = false;

    #endregion
    /// <summary>
    /// Makes the first ChangeState call load UserPrefs before any of the prefs checks below read
    /// them.
    /// </summary>
    bool gameLaunch = true;

    //set true for rewarded videos
    static bool isRewardedAd = true;

    void Start()
    {
        // The first-launch event is logged once, because the flag is cleared and stored in
        // UserPrefs right after.
        CPShown = false;

        // Log Daily Launch
        if (UserPrefs.isAppFirstLaunch)
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent("GameLaunch:Splash");
            UserPrefs.isAppFirstLaunch = false;
        }
    }

    #region StateMachine Functions
    public GameState GetCurrentGameState()
    {
        return currentGameState;
    }

    public GameState GetPreviousGameState()
    {
        DebugNew.LogError(previousGameState);
        return previousGameState;
    }

    public void SetPreviousGameState(GameState state)
    {
        previousGameState = state;
    }

    public void SetCurrentGameState(GameState state)
    {
        currentGameState = state;
    }

    public SoundState GetSoundState()
    {
        return currentSoundState;
    }

    void SetGameState(GameState state)
    {
        // Leaving the promotion state records GAMEPLAY as the previous state, so a LEVELCOMPLETE
        // replayed after the promotion still counts as finished from gameplay and raises the
        // rate-us counter.
        if (currentGameState == GameState.CPCategory)
        {
            currentGameState = GameState.GAMEPLAY;
        }
        previousGameState = currentGameState;
        currentGameState = state;
    }

    void SetSoundState(SoundState state)
    {
        currentSoundState = state;
    }

    public void ChangeState(GameState state)
    {
        if (state == GameState.GAMEPLAYEXIT)
        {
            // Leaving gameplay loads the menu scene before the state is recorded, and menu music
            // restarts only if sound is enabled.
            Application.LoadLevel("MenusScene");

            if (UserPrefs.isSound)
            {
                SingeltonBase<SoundManager>.Instance.PlayMenuBgSound();
            }
        }

        SetGameState(state);

       // An ad is requested on every state change; AdsManager decides whether one is actually
       // shown.
       SingeltonBase<AdsManager>.Instance.DisplayAd();

        if (gameLaunch)
        {
            gameLaunch = false;
            UserPrefs.Load();
        }
        // The condition reads previousGameState after SetGameState, so it is the state held before
        // this call. Example: the counter is 3, a level completes, and the user has neither rated
        // nor chosen never; the state machine records RATEUS with LEVELCOMPLETE as previous, and
        // LEVELENJOY is the menu actually shown. A counter of 0 also passes the modulo test.
        if (UserPrefs.currentLevelForRateUs % 3 == 0 && state == GameState.LEVELCOMPLETE && previousGameState != GameState.RATEUS && previousGameState != GameState.DOUBLEREWARD && !UserPrefs.isRatesUS && !UserPrefs.RateUsNeverClicked)
        {

            SetGameState(GameState.RATEUS);
            state = GameState.LEVELENJOY;
        }

        // After the rate-us swap, state is LEVELENJOY, so the counter does not rise on that
        // completion; it rises only on a completion reached directly from GAMEPLAY.
        if (state == GameState.LEVELCOMPLETE && GetPreviousGameState() == GameState.GAMEPLAY)
        {
            UserPrefs.currentLevelForRateUs++;
            DebugNew.Log("currentLevelForRateUs: " + UserPrefs.currentLevelForRateUs);
        }

        SingeltonBase<SubMenusManager>.Instance.SwitchMenu(state);
    }

    public void ChangeState(SoundState soundState)
    {
        SetSoundState(soundState);
        SingeltonBase<SoundManager>.Instance.PlaySound();
    }

    public void ChangeState(SoundState soundState, GameState gameState)
    {

        // Becomes true when the end state is deferred behind the promotion, so neither the sound
        // nor the end state is applied now.
        bool returnState = false;

        if (gameState == GameState.LEVELCOMPLETE ||
            gameState == GameState.CRASHED ||
            gameState == GameState.GAMEOVER ||
            gameState == GameState.TIMEOVER)
        {
            // CPFallBack is cleared on every race end except one that arrives while the promotion
            // state is active.
            if (currentGameState != GameManager.GameState.CPCategory)
            {
                CPFallBack = false;
            }
            // Once a race, at the race's end, the full-screen promotion comes first; the end state waits
            // for its answer.
            if (!CPShown && currentGameState == GameState.GAMEPLAY)
            {
                beforeCPStateSound = soundState;
                ChangeStateToCP(gameState);
                returnState = true;
            }
        }

        if (!returnState)
        {
            ChangeState(soundState);
            ChangeState(gameState);
        }
    }

    void ChangeStateToCP(GameState state)
    {
        // The end state is saved before SetGameState so it can be replayed later; timeScale 0
        // freezes gameplay while the promotion image is shown.
        beforeCPState = state;
        SetGameState(GameState.CPCategory);
        Time.timeScale = 0;
        TapdaqListener listener = SingeltonBase<TapdaqListener>.Instance;
        listener.ShowCrosspromotionAd(listener.CrossPromotionImage, AdTypes.CPCategory, AdSizes.Large);
    }

    public void SwitchBackToBeforeCPState()
    {
        // Setting CPShown first makes the replayed ChangeState skip the promotion branch and apply
        // the stored sound and state normally.
        CPShown = true;
        ChangeState(beforeCPStateSound, beforeCPState);
    }
    #endregion

    #region Coins Functions

    //Adds coins to user.
    public void AddCoins(int coins)
    {
        // Purchases and rewards raise both the spendable balance and the lifetime collected total,
        // and the new values are saved at once.
        UserPrefs.totalCoins += coins;
        UserPrefs.coinsCollected += coins;
        UserPrefs.Save();
    }

    public void AddCoins(string package)
    {
        AddCoins(GetPackageCoins(package));
    }

    int GetPackageCoins(string package)
    {
        // A package id that matches none of the five known ids gives 0, so AddCoins then adds
        // nothing and the popup text reports 0 coins.
        int coins = 0;

        if (package == "com.brilaro.driving.academy.reloaded.300000coins")
        {
            coins = 300000;
        }
        else if (package == "com.brilaro.driving.academy.reloaded.125000coins")
        {
            coins = 125000;
        }
        else if (package == "com.brilaro.driving.academy.reloaded.50000coins")
        {
            coins = 50000;
        }
        else if (package == "com.brilaro.driving.academy.reloaded.20000coins")
        {
            coins = 20000;
        }
        else if (package == "com.brilaro.driving.academy.reloaded.5000coins")
        {
            coins = 5000;
        }
        return coins;
    }

    //Subtracts coins from user.
    public void SubtractCoins(int coins)
    {
        // No lower bound is checked here; any check that the balance covers the cost has to happen
        // before this call.
        UserPrefs.totalCoins -= coins;
        UserPrefs.Save();
    }
    #endregion

    #region Buy Coins

    public void PurchaseProductResult(string package, bool result, bool isFakePurchase, string InApp_purchaseData, string InApp_signature, GameObject spinnerGO)
    {
        // The spinner is removed first, so it disappears whether the purchase succeeded, failed or
        // could not be verified.
        Destroy(spinnerGO);

        if (result)
        {
            if (!isFakePurchase)
            {
                SetSoundState(SoundState.IAPSUCCESSSOUND);
                SingeltonBase<SoundManager>.Instance.PlaySound();

                // A verified purchase also turns on the ignore-ads flag alongside the purchased
                // flag.
                UserPrefs.isCoinsPurchsed = true;
                UserPrefs.isIgnoreAds = true;

                // ADD COINS ON PURCHASE!
                AddCoins(package);

                // Log Revenue
                SingeltonBase<GAManager>.Instance.LogBusinessEvent(Mathf.RoundToInt(GetProPackagePrices(package) * 100), "CoinsPack", package, InApp_purchaseData, InApp_signature);

                //Intantiate IAP_Result prefab
                ((GameObject)Instantiate(Resources.Load("MenusNew/SubMenusNew/IAP_Result"))).GetComponent<IAPResultHandler>().SetText("Successfully added " + GetPackageCoins(package) + " coins.");
            }
            else
            {
                ((GameObject)Instantiate(Resources.Load("MenusNew/SubMenusNew/IAP_Result"))).GetComponent<IAPResultHandler>().SetText("Unable to verifiy purchase.");
            }
        }
        else
        {
            ((GameObject)Instantiate(Resources.Load("MenusNew/SubMenusNew/IAP_Result"))).GetComponent<IAPResultHandler>().SetText("Unable to buy " + GetPackageCoins(package) + " coins.");
        }
    }

    float GetProPackagePrices(string package)
    {
        // The prices are parsed with the invariant culture so the dot always reads as a decimal
        // point, whatever the device locale. The revenue logged above is this price in cents:
        // 19.99 * 100 rounds to 1999. An unknown id logs 0.
        float price = 0;

        if (package == "com.brilaro.driving.academy.reloaded.300000coins")
        {
            price = float.Parse("19.99", CultureInfo.InvariantCulture);
        }
        else if (package == "com.brilaro.driving.academy.reloaded.125000coins")
        {
            price = float.Parse("9.99", CultureInfo.InvariantCulture);
        }
        else if (package == "com.brilaro.driving.academy.reloaded.50000coins")
        {
            price = float.Parse("4.99", CultureInfo.InvariantCulture);
        }
        else if (package == "com.brilaro.driving.academy.reloaded.20000coins")
        {
            price = float.Parse("1.99", CultureInfo.InvariantCulture);
        }
        else if (package == "com.brilaro.driving.academy.reloaded.5000coins")
        {
            price = float.Parse("0.99", CultureInfo.InvariantCulture);
        }
        return price;
    }
    #endregion

    #region AddTime Functions
    public void AddTime(float time)
    {
        // Extra time goes to the level manager of the current gameplay handler, which must exist,
        // so this is only usable during a level.
        SingeltonBase<GamePlayHandler>.Instance.levelsManagerScript.AddTime(time);
    }
    #endregion

    #region Ads
    public static bool ShowVideoAdToUser()
    {
        if (isRewardedAd)
        {
            try
            {
                // The last ad time is kept as a DateTime binary value; the elapsed time since then
                // must reach TIME_TO_SHOW_AD minutes before this returns true.
                DateTime date2 = DateTime.Now;
                DateTime date1;
                long obj = Convert.ToInt64(UserPrefs.adLastTime);
                date1 = DateTime.FromBinary(obj);
                TimeSpan date = date2.Subtract(date1);
                print("Difference: " + date + "Minuts: " + date.Minutes);
                if (date.TotalMinutes >= Constants.TIME_TO_SHOW_AD) // Add time(in minutes) via Constants Class
                {
                    return true;
                }

                return false;
            }
            catch (Exception)
            {
                // Return true if date not found, so the first add is shown
                return true;
            }
        }
        else
        {
            return true;
        }
    }

    public void UpdateTapdaqRewardedAdStatus(TapDaqRewardedAdsStatus status)
    {
        DebugNew.Log("Unity Ads: Status = " + status);

        switch (status)
        {
            // After a failed video the code leaves through the revive return below or drops to the
            // state restore at the end of the method.
            case TapDaqRewardedAdsStatus.FAILED:
                //Log Analytics
                SingeltonBase<GAManager>.Instance.LogDesignEvent("RewardedVideos:Failed");

                // A failed revive video fails the level, and the level-failed screen stays open.
                bool revive = currentGameState == GameState.REVIVE;
                if (revive)
                    FindObjectOfType<GamePlayHandler>().levelsManagerScript.levelFailed();

                Instantiate(Resources.Load("MenusNew/SubMenusNew/NoVideoAvailable"));
                // After a failed revive the method stops here, so the final state restore does not
                // close the level-failed screen.
                if (revive)
                    return;
                break;
            case TapDaqRewardedAdsStatus.FINISHED:
                //Log Analytics
                SingeltonBase<GAManager>.Instance.LogDesignEvent("RewardedVideos:Success");

                // The reward depends on which screen asked for the video, read from the current
                // state.
                GameState state = SingeltonBase<GameManager>.Instance.GetCurrentGameState();
                switch (state)
                {
                    case GameState.EPISODELOCKED:
                        // Index 1 of the modes array is the mode this video unlocks; the main menu
                        // is refreshed so the lock icon updates.
                        UserPrefs.modesUnlockArray[1] = true;
                        UserPrefs.Save();
                        FindObjectOfType<MainMenuEventListner>().RefreshStatus();
                        break;

                    case GameState.FREECOINS:
                        UserPrefs.totalCoins += Constants.rewardedCashAmount;
                        UserPrefs.Save();
                        FindObjectOfType<MainMenuEventListner>().updateCoinsText();
                        break;

                    case GameState.DOUBLEREWARD:
                        // Adds the current level's completion reward once more on top of the
                        // balance.
                        UserPrefs.totalCoins += SingeltonBase<GamePlayHandler>.Instance.levelsManagerScript.currentLevel.GetComponent<Level>().levelCompleteReward;
                        UserPrefs.Save();
                        break;

                    case GameState.LEVELNOTUNLOCKED:
                        break;

                    case GameState.LOCKEDVEHICLEUNLOCK:
                        // currentVehicle counts from 1 while the array counts from 0: vehicle 3
                        // unlocks index 2. Every level-selection menu in the scene is then
                        // refreshed.
                        UserPrefs.vehicleUnlockArray[UserPrefs.currentVehicle - 1] = true;
                        UserPrefs.Save();
                        LevelSelectionMenuListnerNew[] levelMenus = FindObjectsOfType<LevelSelectionMenuListnerNew>();
                        foreach (LevelSelectionMenuListnerNew levelMenu in levelMenus)
                        {
                            levelMenu.RefreshStatus();
                        }
                        break;

                    case GameState.OUTOFCOINS:
                        UserPrefs.totalCoins += Constants.rewardedCashAmount;
                        UserPrefs.Save();
                        break;

                    case GameState.REVIVE:
                        // Gameplay time is restored before the revive, because the game may have
                        // been paused while the video played.
                        Time.timeScale = 1;
                        SingeltonBase<RocketGameplayManager>.Instance.Revive();
                        break;
                }
                UserPrefs.Save();
                break;
        }

        // Outside gameplay, every status except a failed revive ends by returning to the previous
        // state, which closes the screen that asked for the video; LOADED, DISPLAYED and SKIPPED
        // reach this line as well.
        if (GetCurrentGameState() != GameState.GAMEPLAY)
            SingeltonBase<GameManager>.Instance.ChangeState(SingeltonBase<GameManager>.Instance.GetPreviousGameState());
    }
    #endregion
}
