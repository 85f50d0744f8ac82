/*
 * Plays career races through World.Play steps: "contact" and "trigger" for collisions, "axis" for
 * steering, and "video" and the NotNow press around the crash and finish prompts. Race() enters a
 * race and taps to play; Finish() and Next() finish a level and go on, and are chained to reach
 * later levels. Player is looked up by name on each read.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 6-11: the career race, crash, level complete, level failed, pause, out of time.</summary>
public class RaceTests
{
    static CarMove Player { get { return World.Get<CarMove>("PlayerCar"); } }

    static void Race()
    {
        World.Start();
        World.IntoRace();
        World.Play("press HUDMenuEventListner.togglePlay");
    }

    [Fact]
    public void TapToPlayStartsTheCarsBendsTheWorldAndRunsTheLevelTimer()
    {
        World.Start();
        World.IntoRace();
        Assert.Equal("LEVEL 1", World.Get<Text>("LevelNumberText").text);
        Assert.True(World.Get<Transform>("timerObject").gameObject.activeSelf);
        // Before the tap the player stays at z 0. Two seconds after it, z is about 20, the speed
        // of 10 a second that the booster test returns to.
        World.Play("wait 1");
        Assert.Equal(0f, Player.transform.position.z);
        World.Play("press HUDMenuEventListner.togglePlay", "wait 2");
        Assert.InRange(Player.transform.position.z, 19f, 21f);
        Assert.True(World.Get<AICarMove>("AICar1").transform.position.z > 5);
        Assert.NotEqual(0f, World.Get<VacuumShaders.CurvedWorld.CurvedWorld_Controller>("GamePlay").bendHorizontal);
        Assert.Equal("00:27", World.Get<Text>("timeText").text);
        Assert.InRange(World.Get<Slider>("_EndLineDistance").value, 0.07f, 0.09f);
    }

    [Fact]
    public void SteeringMovesSidewaysWithinTheRoad()
    {
        Race();
        World.Play("axis Horizontal 1", "wait 1");
        // Full right steering moves about 0.6 a second, and ten more seconds stop at the road edge
        // x 5; full left stops at -5.
        Assert.InRange(Player.transform.position.x, 0.55f, 0.65f);
        World.Play("wait 10");
        Assert.Equal(5f, Player.transform.position.x);
        World.Play("axis Horizontal -1", "wait 20", "axis Horizontal 0");
        Assert.Equal(-5f, Player.transform.position.x);
    }

    [Fact]
    public void BoostersAddFiveUntilPastTheCapThenSlowDownOneASecond()
    {
        Race();
        World.Play("trigger PlayerCar Booster");
        // One booster gives 14, and the next two add five each, giving 19 and then 24; the fourth
        // clamps to maxfwdSpeed. Falling one a second to 10 within 15 s means that cap is at most
        // 25.
        Assert.Equal(14f, Player.fwdSpeed);
        Assert.True(Player.SpeedEffects[0].activeSelf);
        Assert.True(Player._boosterSound.isPlaying);
        World.Play("trigger PlayerCar Booster", "trigger PlayerCar Booster");
        Assert.Equal(24f, Player.fwdSpeed);
        World.Play("trigger PlayerCar Booster");
        Assert.Equal(Player.maxfwdSpeed, Player.fwdSpeed);
        World.Play("wait 15");
        Assert.Equal(10f, Player.fwdSpeed);
        Assert.False(Player.SpeedEffects[0].activeSelf);
    }

    [Fact]
    public void AICarsDodgeObstaclesAndRespawnBehindTheLastCarAfterACrash()
    {
        Race();
        AICarMove ai = World.Get<AICarMove>("AICar1");
        // An obstacle in the trigger pushes the AI car below x 2 within 0.2 s, and after exit it
        // keeps its lane. A contact is a crash: 1.1 s later the car respawns more than 5 behind
        // AICar2, ranked 3rd.
        World.Play("trigger AICar1 Obstacle", "wait 0.2");
        Assert.True(ai.transform.position.x < 2);
        World.Play("trigger AICar1 Obstacle exit");
        float x = ai.transform.position.x;
        World.Play("wait 0.5");
        Assert.Equal(x, ai.transform.position.x);
        World.Play("contact AICar1 Obstacle");
        Assert.False(ai.GetComponentInChildren<MeshRenderer>() == null);
        World.Play("wait 1.1");
        Assert.True(ai.transform.position.z < World.Get<AICarMove>("AICar2").transform.position.z - 5);
        Assert.Equal(3, ai.rank);
        Assert.Equal("3rd", ai.rankText.text);
    }

    [Fact]
    public void RanksFollowTheOrderOnTheRoad()
    {
        Race();
        // Start ranks follow the road order AICar1, player, AICar2; two boosters and five seconds
        // are enough to take first.
        Assert.Equal(2, Player.rank);
        Assert.Equal(1, World.Get<AICarMove>("AICar1").rank);
        Assert.Equal(3, World.Get<AICarMove>("AICar2").rank);
        World.Play("trigger PlayerCar Booster", "trigger PlayerCar Booster", "wait 5");
        Assert.Equal(1, Player.rank);
        Assert.Equal("1st", Player.rankText.text);
    }

    [Fact]
    public void CameraButtonsChangeAndStoreTheFollowHeightAndDistance()
    {
        Race();
        World.Play("press HUDMenuEventListner.increaseHeight", "press HUDMenuEventListner.decreaseDistance", "wait 0.1");
        // One press each sets height 4 and distance 5 in UserPrefs, and the camera sits at offset
        // (0, 4, −5) from the car.
        Assert.Equal(4f, UserPrefs.height);
        Assert.Equal(5f, UserPrefs.distance);
        Vector3 offset = Camera.main.transform.position - Player.transform.position;
        Assert.Equal(new Vector3(0, 4, -5), offset);
    }

    [Fact]
    public void CrashWithoutAVideoFailsTheLevelAndHomeAndRetryLeaveIt()
    {
        Race();
        // Without a video, the NotNow press leads to GAMEOVER with the car hidden. Retry brings
        // the race back after 3.5 s with the car shown, while Continue after a second crash goes
        // to the menus.
        World.Play("contact PlayerCar Obstacle", "press TapdaqListener.ClickCategoryNotNow");
        Assert.Equal(GameManager.GameState.GAMEOVER, World.State);
        Assert.False(Player.isCarAlive);
        Assert.False(Player.GetComponentInChildren<MeshRenderer>().enabled);
        Assert.NotNull(Object.FindObjectOfType<LevelCrashMenuLocalize>());
        World.Play("press LevelCrashMenuLocalize.bttnRetry", "wait 3.5");
        Assert.Equal(GameManager.GameState.GAMEPLAY, World.State);
        Assert.True(Player.GetComponentInChildren<MeshRenderer>().enabled);
        World.Play("press HUDMenuEventListner.togglePlay", "contact PlayerCar Obstacle", "press TapdaqListener.ClickCategoryNotNow", "press LevelCrashMenuLocalize.bttnContinue");
        Assert.Equal("MenusScene", Engine.currentScene);
        Assert.Equal(GameManager.GameState.MAINMENU, World.State);
    }

    [Fact]
    public void CrashWithAVideoOffersTheReviveAndTheVideoBringsTheCarBackBlinking()
    {
        Race();
        // After the "video" step, the crash stops at CRASHED with the revive offer. Revive puts
        // the car 6 to 20 units behind z 10, with one unit of slack, and for 6.5 s a further
        // contact does not crash it.
        World.Play("wait 1", "video", "contact PlayerCar Obstacle");
        Assert.Equal(GameManager.GameState.CRASHED, World.State);
        Assert.True(Player.isRocketDestroyed);
        World.Play("press LevelCrashMenuLocalize.btnRevive");
        Assert.Equal(GameManager.GameState.GAMEPLAY, World.State);
        Assert.True(Player.isCarAlive);
        Assert.True(Player.isReborn);
        Assert.InRange(Player.transform.position.z, 10f - 20f, 10f - 6f + 1f);
        World.Play("contact PlayerCar Obstacle");
        Assert.Equal(GameManager.GameState.GAMEPLAY, World.State);
        World.Play("wait 6.5");
        Assert.False(Player.isReborn);
        Assert.True(Player.GetComponentInChildren<MeshRenderer>().enabled);
    }

    /// <summary>
    /// Taps to play, drives into the level end and dismisses the prompt, leaving the level-complete
    /// screen up.
    /// </summary>
    internal static void Finish()
    {
        World.Play("press HUDMenuEventListner.togglePlay", "contact PlayerCar LevelEnd", "press TapdaqListener.ClickCategoryNotNow");
    }

    internal static void Next()
    {
        // Continues and waits 3.5 s for the next level to be racing.
        World.Play("press LevelCompleteMenuLocalize.bttnContinueClicked", "wait 3.5");
    }

    [Fact]
    public void FinishingPaysTheRewardUnlocksTheNextLevelAndCountsUpToTheButtons()
    {
        Race();
        World.Play("contact PlayerCar LevelEnd", "press TapdaqListener.ClickCategoryNotNow");
        Assert.Equal(GameManager.GameState.LEVELCOMPLETE, World.State);
        // Level 1 pays 410 coins and raises episode 0's unlocked count to 2; the next button stays
        // hidden until the coin counter has run for a second.
        Assert.Equal(410, UserPrefs.totalCoins);
        Assert.Equal(2, UserPrefs.unlockLevelsArrays[0]);
        Assert.True(Player.fireworksEffect.activeSelf);
        Assert.False(World.Get<Transform>("nextBtn").gameObject.activeSelf);
        World.Play("press LevelCompleteMenuLocalize.StartCoinsCounter", "wait 1");
        Assert.Equal("410", World.Get<Text>("levelCompleteCash").text);
        Assert.True(World.Get<Transform>("nextBtn").gameObject.activeSelf);
        Next();
        Assert.Equal(2, UserPrefs.currentLevel);
        Assert.Equal("LEVEL 2", World.Get<Text>("LevelNumberText").text);
    }

    [Fact]
    public void ReplayingAnEarlierLevelUnlocksNothingAndLevelFourUnlocksTheNextEpisode()
    {
        World.Start();
        UserPrefs.unlockLevelsArrays[0] = 4;
        World.IntoRace();
        Finish();
        // With four levels unlocked, finishing level 1 unlocks nothing, and Next goes to level 4.
        // Finishing that raises the count to 5 and sets modesUnlockArray entry 1, the entry gating
        // the free and kids modes in MenuTests.
        Assert.Equal(4, UserPrefs.unlockLevelsArrays[0]);
        Assert.False(UserPrefs.episodeUnlockArray[1]);
        Next();
        Assert.Equal(4, UserPrefs.currentLevel);
        Finish();
        Assert.Equal(5, UserPrefs.unlockLevelsArrays[0]);
        Assert.True(UserPrefs.modesUnlockArray[1]);
    }

    [Theory]
    [InlineData("onClickNo")]
    [InlineData("onClickYes")]
    public void TheThirdFinishedLevelAsksForARatingAndEitherAnswerGoesOnToTheLevelComplete(string answer)
    {
        Race();
        Finish();
        Next();
        Finish();
        Next();
        Finish();
        // The third finish shows the rating prompt in place of level complete; either answer sets
        // its flag and then shows level complete.
        Assert.NotNull(Object.FindObjectOfType<LevelEnjoyMenuEventListner>());
        Assert.Null(Object.FindObjectOfType<LevelCompleteMenuLocalize>());
        int coins = UserPrefs.totalCoins;
        World.Play("press LevelEnjoyMenuEventListner." + answer, "wait 0.1");
        Assert.True(answer == "onClickNo" ? UserPrefs.RateUsNeverClicked : UserPrefs.isRatesUS);
        Assert.Equal(GameManager.GameState.LEVELCOMPLETE, World.State);
        Assert.NotNull(Object.FindObjectOfType<LevelCompleteMenuLocalize>());
        // The level-3 reward of 430 is paid only after the answer. Three further finishes reach
        // the sixth, which shows level complete directly.
        Assert.Equal(coins + 430, UserPrefs.totalCoins);
        Next();
        Finish();
        Next();
        Finish();
        Next();
        Finish();
        Assert.NotNull(Object.FindObjectOfType<LevelCompleteMenuLocalize>());
    }

    [Fact]
    public void PauseFreezesTimeAndBothPauseMenusResumeRestartOrExit()
    {
        Race();
        World.Play("press HUDMenuEventListner.onClickPauseButton");
        Assert.Equal(GameManager.GameState.PAUSED, World.State);
        // Pause sets timeScale 0 and hides the HUD canvas, so a second's wait leaves the car where
        // it was.
        Assert.Equal(0f, Time.timeScale);
        Assert.False(World.Get<Canvas>("HUD").enabled);
        float z = Player.transform.position.z;
        World.Play("wait 1");
        Assert.Equal(z, Player.transform.position.z);
        // Both pause menus act: the new one's touch button stores accelerometerFactor 2 after the
        // old one's tilt, and either resume restores scale 1.
        World.Play("press PauseMenuEventListner.ChangeControlToTilt", "press PauseMenuEventListnerNew.ChangeControlToTouch");
        Assert.Equal("touch-active", Object.FindObjectOfType<PauseMenuEventListnerNew>().touchControl.GetComponentInChildren<UISprite>().spriteName);
        Assert.Equal(2, UserPrefs.accelerometerFactor);
        World.Play("press PauseMenuEventListner.onClickResume");
        Assert.Equal(GameManager.GameState.GAMEPLAY, World.State);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(World.Get<Canvas>("HUD").enabled);
        World.Play("press HUDMenuEventListner.onClickPauseButton", "press PauseMenuEventListnerNew.onClickResume");
        Assert.Equal(GameManager.GameState.GAMEPLAY, World.State);
        World.Play("press HUDMenuEventListner.onClickPauseButton", "press PauseMenuEventListner.onClickRestart");
        // Restart goes through LOADING; 3.5 s later the race is back, and exit returns to the
        // menus.
        Assert.Equal(GameManager.GameState.LOADING, World.State);
        World.Play("wait 3.5", "press HUDMenuEventListner.onClickPauseButton", "press PauseMenuEventListner.onClickExit");
        Assert.Equal("MenusScene", Engine.currentScene);
    }

    [Fact]
    public void RunningOutOfTimeSellsTimeForMoreCoinsThanThePriceOnly()
    {
        Race();
        // The race runs out of time after 30 s. Buying needs more than the 150 price: at 150 the
        // press is refused, and at 151 it leaves 1 coin and revives the car for 20 s. The car is
        // still racing at 19.9 s and out again by 20.1 s.
        UserPrefs.totalCoins = 150;
        World.Play("wait 30");
        Assert.Equal(GameManager.GameState.LEVELOUTOFTIME, World.State);
        Assert.False(Player.isCarAlive);
        World.Play("press OutOfTimeEventListner.btnFuel25Clicked");
        Assert.Equal(GameManager.GameState.LEVELOUTOFTIME, World.State);
        Assert.Equal(150, UserPrefs.totalCoins);
        UserPrefs.totalCoins = 151;
        World.Play("press OutOfTimeEventListner.btnFuel25Clicked");
        Assert.Equal(GameManager.GameState.GAMEPLAY, World.State);
        Assert.Equal(1, UserPrefs.totalCoins);
        Assert.True(Player.isCarAlive);
        World.Play("wait 19.9");
        Assert.Equal(GameManager.GameState.GAMEPLAY, World.State);
        World.Play("wait 0.2", "press OutOfTimeEventListner.btnHomeClicked", "wait 0.1");
        Assert.Equal("MenusScene", Engine.currentScene);
    }

    [Fact]
    public void SkippingTheOutOfTimeScreenGivesBackTheSoundItMuted()
    {
        Race();
        World.Play("wait 30");
        // The out-of-time screen turns sound off; skipping goes to LEVELSKIP, turns it back on and
        // clears isAudioDisabled.
        Assert.False(UserPrefs.isSound);
        World.Play("press OutOfTimeEventListner.btnSkipClicked");
        Assert.Equal(GameManager.GameState.LEVELSKIP, World.State);
        Assert.True(UserPrefs.isSound);
        Assert.False(UserPrefs.isAudioDisabled);
    }
}
