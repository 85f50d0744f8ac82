/*
 * Each test starts the game with World.Start and then drives it with World.Play steps ("press
 * Class.Method", "state NAME", "contact A B", "wait seconds", "video"). It then checks the
 * GameManager state, the coin totals and flags in UserPrefs, UI objects looked up by name, and the
 * strings collected in World.Log and GameAnalytics.events. Coin totals start from 0: the
 * out-of-coins test reads 0 after World.Start when no video is given. A step list without "video"
 * ends in the no-video path, as the contrast between the two OUTOFCOINS runs shows.
 */
using System.Linq;
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

/// <summary>Jobs 12-15: coins and the store, ads and rewarded videos, cross-promotion, analytics.</summary>
public class CoinsAdsTests
{
    /// <summary>
    /// Product id of the 50,000-coin pack; the third purchase call below shows that a verified buy
    /// of it also sets isIgnoreAds.
    /// </summary>
    const string Pack = "com.brilaro.driving.academy.reloaded.50000coins";

    static GameManager Game { get { return SingeltonBase<GameManager>.Instance; } }

    [Fact]
    public void StoreShowsThePackagesAndTheTotalAndGoesBackWhereItCameFrom()
    {
        World.Start();
        UserPrefs.totalCoins = 70;
        World.Play("press MainMenuEventListner.ShowSettings", "press LevelSettingsMenuEventListner.ShowShopMenu");
        // Prices and coin amounts are shown preformatted, with a currency sign and a thousands
        // separator ("5,000").
        Assert.Equal("$19.99", World.Get<UILabel>("Price5").text);
        Assert.Equal("5,000", World.Get<UILabel>("Coins1").text);
        Assert.Equal("70", Object.FindObjectOfType<StoreMenuEventListner>().coinslbl.text);
        // The ad-removal message is visible while ads have not been bought; the purchase test
        // checks that it is hidden afterwards.
        Assert.True(World.Get<Transform>("addMessage").gameObject.activeSelf);
        World.Play("press StoreMenuEventListner.BackBtn");
        Assert.Equal(GameManager.GameState.LEVELSETTINGS, World.State);
    }

    [Fact]
    public void BuyCoinsPromptReturnsToTheCrashScreenAfterTheStoreOrBackOnNo()
    {
        World.Start();
        World.IntoRace();
        // The crash needs a started race and a contact with an Obstacle; the "state" step then
        // forces the wheel-upgrade buy-coins prompt over the crash screen.
        World.Play("press HUDMenuEventListner.togglePlay", "video", "contact PlayerCar Obstacle", "state OUTOFCOINSWHEELUPGRADE");
        World.Play("press LevelBuyCoinListener.NoBtnOnBuyCoin");
        Assert.Equal(GameManager.GameState.CRASHED, World.State);
        // Yes goes to the store and removes the prompt, and Back from the store must restore
        // CRASHED with the crash menu, not the level settings reached in the first test.
        World.Play("state OUTOFCOINSWHEELUPGRADE", "press LevelBuyCoinListener.YesBtnOnBuyCoinClicked");
        Assert.Equal(GameManager.GameState.STORE, World.State);
        Assert.Null(GameObject.FindGameObjectWithTag("LevelBuyCoin"));
        World.Play("press StoreMenuEventListner.BackBtn");
        Assert.Equal(GameManager.GameState.CRASHED, World.State);
        Assert.NotNull(Object.FindObjectOfType<LevelCrashMenuLocalize>());
    }

    [Fact]
    public void OutOfCoinsOkayPlaysTheVideoForCoinsOrSaysNoVideo()
    {
        World.Start();
        // Without a "video" step, Okay pays nothing, spawns the NoVideoAvailable popup and returns
        // to the main menu; with one, it pays exactly rewardedCashAmount.
        World.Play("state OUTOFCOINS", "press LevelOutOfCoins.Okay");
        Assert.Equal(0, UserPrefs.totalCoins);
        Assert.NotNull(Program.Find("NoVideoAvailable(Clone)"));
        Assert.Equal(GameManager.GameState.MAINMENU, World.State);
        World.Play("state OUTOFCOINS", "video", "press LevelOutOfCoins.Okay");
        Assert.Equal(Constants.rewardedCashAmount, UserPrefs.totalCoins);
        World.Play("state OUTOFCOINS", "press LevelOutOfCoins.Close");
        Assert.Null(Object.FindObjectOfType<LevelOutOfCoins>());
        World.Play("state OUTOFCOINS", "press LevelOutOfCoins.HomeButton");
        Assert.Equal(GameManager.GameState.MAINMENU, World.State);
    }

    [Fact]
    public void PurchaseResultAddsCoinsOnlyForAVerifiedPurchase()
    {
        World.Start();
        // The three calls show how the two flags are read: (true, true) fails verification,
        // (false, false) fails the purchase, and only (true, false) adds coins.
        Game.PurchaseProductResult(Pack, true, true, "data", "sig", null);
        // One frame is run before the totals and the result dialog are read.
        Engine.Step();
        Assert.Equal(0, UserPrefs.totalCoins);
        Assert.Equal("Unable to verifiy purchase.", Object.FindObjectOfType<IAPResultHandler>().msg.text);
        World.Play("press IAPResultHandler.OnClickCross");
        Assert.Null(Object.FindObjectOfType<IAPResultHandler>());

        Game.PurchaseProductResult("com.brilaro.driving.academy.reloaded.5000coins", false, false, "data", "sig", null);
        Engine.Step();
        Assert.Equal("Unable to buy 5000 coins.", Object.FindObjectOfType<IAPResultHandler>().msg.text);
        Assert.False(UserPrefs.isIgnoreAds);
        World.Play("press IAPResultHandler.OnClickCross");

        Game.PurchaseProductResult(Pack, true, false, "data", "sig", null);
        Engine.Step();
        Assert.Equal(50000, UserPrefs.totalCoins);
        Assert.True(UserPrefs.isIgnoreAds);
        Assert.Equal("Successfully added 50000 coins.", Object.FindObjectOfType<IAPResultHandler>().msg.text);
        // 499 is the pack's price in cents, the unit GameAnalytics business events take, reported
        // with the product id and the "Store" cart.
        Assert.Contains("business 499 USD CoinsPack:" + Pack + " cart Store", GameAnalytics.events);
        World.Play("press MainMenuEventListner.ShowShopMenu");
        Assert.False(World.Get<Transform>("addMessage").gameObject.activeSelf);
    }

    [Fact]
    public void PurchaseSuccessfulDialogClosesToLevelSelection()
    {
        World.Start();
        // The dialog prefab is instantiated directly rather than reached through a game state.
        Object.Instantiate(Resources.Load("MenusNew/SubMenusNew/PurchaseSuccessful"));
        World.Play("press PurchaseSuccessfullEventListner.OnClickCross");
        Assert.Equal(GameManager.GameState.LEVELSELECTIONMENU, World.State);
        Assert.Null(Object.FindObjectOfType<PurchaseSuccessfullEventListner>());
    }

    [Fact]
    public void InterstitialShowsOnShowAdOnceInItsPacingAndNeverAfterAdsAreBought()
    {
        World.Start();
        World.Play("state SHOWAD");
        // Only the first SHOWAD within the pacing window logs an interstitial; the second leaves
        // the count at one.
        Assert.Single(World.Log, l => l.Contains("interstitial"));
        World.Play("state SHOWAD");
        Assert.Single(World.Log, l => l.Contains("interstitial"));
        // Backdating the last ad time by TIME_TO_SHOW_AD minutes, stored as DateTime.ToBinary
        // text, makes the pacing window count as elapsed, so a second interstitial is logged.
        UserPrefs.adLastTime = System.DateTime.Now.AddMinutes(-Constants.TIME_TO_SHOW_AD).ToBinary().ToString();
        World.Play("state SHOWAD");
        Assert.Equal(2, World.Log.Count(l => l.Contains("interstitial")));
        UserPrefs.adLastTime = "";
        UserPrefs.isIgnoreAds = true;
        // With ads bought, SHOWAD logs no interstitial, so the count stays at 2.
        World.Play("state SHOWAD");
        Assert.Equal(2, World.Log.Count(l => l.Contains("interstitial")));
    }

    [Fact]
    public void EachRewardedStateGetsItsRewardWhenTheVideoIsWatched()
    {
        World.Start();
        World.Play("state FREECOINS", "video");
        // The rewarded video is started directly, and the reward depends on the state set just
        // before it; the short wait lets the reward land.
        SingeltonBase<AdsManager>.Instance.ShowRewardedVideo();
        World.Play("wait 0.1");
        Assert.Equal(Constants.rewardedCashAmount, UserPrefs.totalCoins);
        // The label shows rewardedCashAmount, 500 here, because coins start at 0.
        Assert.Equal("500", World.Get<UILabel>("coinsLabel").text);
        Assert.Contains("design RewardedVideos:Success", GameAnalytics.events);

        World.Play("state EPISODELOCKED", "video");
        SingeltonBase<AdsManager>.Instance.ShowRewardedVideo();
        World.Play("wait 0.1");
        Assert.True(UserPrefs.modesUnlockArray[1]);
        Assert.True(World.Get<Transform>("FreeSprite").gameObject.activeSelf);

        // Vehicle number 4 maps to index 3 of vehicleUnlockArray, one less than the vehicle
        // number.
        UserPrefs.currentVehicle = 4;
        World.Play("state LOCKEDVEHICLEUNLOCK", "video");
        SingeltonBase<AdsManager>.Instance.ShowRewardedVideo();
        World.Play("wait 0.1");
        Assert.True(UserPrefs.vehicleUnlockArray[3]);
    }

    [Fact]
    public void DoubleRewardPaysTheLevelRewardAgainAfterItsVideoAndLeavesTheRatingForTheNextFinish()
    {
        World.Start();
        World.IntoRace();
        RaceTests.Finish();
        RaceTests.Next();
        RaceTests.Finish();
        // 830 is the level 1 reward of 410 plus the level 2 reward of 420, the per-level amounts
        // the cross-promotion test also checks.
        Assert.Equal(830, UserPrefs.totalCoins);
        // Without a video the double reward fails: coins stay 830, a Failed event is sent, the
        // screen stays, and no rating prompt appears.
        World.Play("press LevelCompleteMenuLocalize.rewardedVideoDoubleCoins", "wait 0.1");
        Assert.Equal(830, UserPrefs.totalCoins);
        Assert.Contains("design RewardedVideos:Failed", GameAnalytics.events);
        Assert.Equal(GameManager.GameState.LEVELCOMPLETE, World.State);
        Assert.Null(Object.FindObjectOfType<LevelEnjoyMenuEventListner>());
        World.Play("video", "press LevelCompleteMenuLocalize.rewardedVideoDoubleCoins", "wait 0.1");
        Assert.Equal(GameManager.GameState.LEVELCOMPLETE, World.State);
        Assert.NotNull(Object.FindObjectOfType<LevelCompleteMenuLocalize>());
        Assert.Null(Object.FindObjectOfType<LevelEnjoyMenuEventListner>());
        // The video pays level 2's 420 again (830 + 420 = 1250) without unlocking a further level
        // and without sending the level-completed event a second time.
        Assert.Equal(1250, UserPrefs.totalCoins);
        Assert.Equal(3, UserPrefs.unlockLevelsArrays[0]);
        Assert.Single(GameAnalytics.events, e => e == "design CareerMode:LevelCompletedLevelNumber:2");
        RaceTests.Next();
        RaceTests.Finish();
        // The rating prompt is deferred to the next finish; declining it leaves level 3's reward,
        // giving 1250 + 430 = 1680.
        Assert.NotNull(Object.FindObjectOfType<LevelEnjoyMenuEventListner>());
        World.Play("press LevelEnjoyMenuEventListner.onClickNo", "wait 0.1");
        Assert.Equal(1680, UserPrefs.totalCoins);
    }

    [Fact]
    public void AFailedReviveVideoFailsTheLevel()
    {
        World.Start();
        World.IntoRace();
        // The crash raises the cross-promotion first; dismissing it with Not Now reaches the crash
        // screen, whose revive then has no video to play.
        World.Play("press HUDMenuEventListner.togglePlay", "contact PlayerCar Obstacle", "press TapdaqListener.ClickCategoryNotNow", "wait 0.1");
        World.Play("press LevelCrashMenuLocalize.btnRevive", "wait 0.1");
        Assert.Contains("design RewardedVideos:Failed", GameAnalytics.events);
        SoundManager sound = Object.FindObjectOfType<SoundManager>();
        // A failed revive plays the level-fail sound as the last one-shot, kills the car and goes
        // straight to game over, with no revive menu and a no-video popup.
        Assert.Same(sound.levelFailSound, sound.gamePlayEffectsSource.lastOneShot);
        Assert.False(World.Get<CarMove>("PlayerCar").isCarAlive);
        Assert.Equal(GameManager.GameState.GAMEOVER, World.State);
        Assert.NotNull(Program.Find("GameOverMenu(Clone)"));
        Assert.Null(Engine.Find("ReviveMenu(Clone)"));
        Assert.NotNull(Program.Find("NoVideoAvailable(Clone)"));
        World.Play("press LevelCrashMenuLocalize.bttnContinue", "wait 0.1");
        Assert.Equal(GameManager.GameState.MAINMENU, World.State);
        // Continue from game over leads to the main menu and loads MenusScene.
        Assert.Equal("MenusScene", Engine.currentScene);
    }

    [Fact]
    public void CrossPromotionShowsOnceARaceAtItsEndAndClicksReportByLevel()
    {
        World.Start();
        World.IntoRace();
        // Reaching the level end first shows the full cross-promotion with time stopped and the
        // level reward not yet paid.
        World.Play("press HUDMenuEventListner.togglePlay", "contact PlayerCar LevelEnd", "wait 0.1");
        Assert.Equal(GameManager.GameState.CPCategory, World.State);
        Assert.True(World.Get<Transform>("CrosspromotionContainer").gameObject.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0, UserPrefs.totalCoins);
        World.Play("press TapdaqListener.ClickCategoryNotNow", "wait 0.1");
        Assert.Contains("  log: ad: cross-promotion Cancel CPCategory", World.Log);
        Assert.False(World.Get<Transform>("CrosspromotionContainer").gameObject.activeSelf);
        // Not Now logs a Cancel, restores the time scale and only then pays the 410 reward on the
        // level-complete screen.
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(GameManager.GameState.LEVELCOMPLETE, World.State);
        Assert.NotNull(Object.FindObjectOfType<LevelCompleteMenuLocalize>());
        Assert.Equal(410, UserPrefs.totalCoins);

        // The level-complete screen's own small promotion.
        Assert.True(World.Get<Transform>("CrosspromotionContainerLevelEnd").gameObject.activeSelf);
        Assert.NotNull(World.Get<UnityEngine.UI.Image>("CrossPromotionImageLevelEnd").sprite);
        // Clicking the level-end promotion logs one GetItNow before it is hidden.
        World.Play("press TapdaqListener.ClickOverAll", "press TapdaqListener.HideOverAllCP");
        Assert.Single(World.Log, l => l == "  log: ad: cross-promotion GetItNow CPCategory");
        Assert.False(World.Get<Transform>("CrosspromotionContainerLevelEnd").gameObject.activeSelf);

        // Level 2: a crash shows it again and "get it now" leads to the failed screen; the revived
        // car's finish, a second end in the same race, shows none.
        World.Play("press LevelCompleteMenuLocalize.bttnContinueClicked", "wait 3.5", "press HUDMenuEventListner.togglePlay", "wait 1", "contact PlayerCar Obstacle");
        Assert.Equal(GameManager.GameState.CPCategory, World.State);
        // Taking the offer after a crash logs a second GetItNow and ends the level at GAMEOVER.
        World.Play("press TapdaqListener.ClickCategory", "wait 0.1");
        Assert.Equal(2, World.Log.Count(l => l == "  log: ad: cross-promotion GetItNow CPCategory"));
        Assert.Equal(GameManager.GameState.GAMEOVER, World.State);
        Assert.NotNull(Program.Find("GameOverMenu(Clone)"));
        // After the video revive, finishing is the race's second end, so the level completes
        // without the promotion and pays level 2's 420 on top of 410.
        World.Play("video", "press LevelCrashMenuLocalize.btnRevive", "wait 0.1", "contact PlayerCar LevelEnd", "wait 0.1");
        Assert.Equal(GameManager.GameState.LEVELCOMPLETE, World.State);
        Assert.False(World.Get<Transform>("CrosspromotionContainer").gameObject.activeSelf);
        Assert.Equal(410 + 420, UserPrefs.totalCoins);
    }

    [Fact]
    public void AnalyticsGetsDesignAndProgressionEventsOfTheRace()
    {
        World.Start();
        World.IntoRace();
        // A started and crashed level sends the Play design event plus a Start and a Fail
        // progression for level 1 with score 0.
        World.Play("press HUDMenuEventListner.togglePlay", "contact PlayerCar Obstacle", "press TapdaqListener.ClickCategoryNotNow");
        Assert.Contains("design MainMenu:Play", GameAnalytics.events);
        Assert.Contains("progression Start LevelStart:CareerMode:LevelNumber1", GameAnalytics.events);
        Assert.Contains("progression Fail LevelFail:CareerMode:LevelNumber1 score 0", GameAnalytics.events);
    }
}
