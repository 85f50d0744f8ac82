/*
 * Drives the menus through steps given to World.Play as strings, such as "press Listener.Method"
 * for a button and "wait n" for seconds of play. After each step it checks the game state, stored
 * preferences, audio and UI objects. Tests unlock content by writing UserPrefs arrays directly,
 * and they rely on World.Start for starting values such as mode NORMAL and vehicle 1.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 2-5 and 16: main menu, settings, vehicle and level selection, loading, sound.</summary>
public class MenuTests
{
    [Fact]
    public void MainMenuPlaysOnThroughModesAndOpensLinksSettingsAndShop()
    {
        World.Start();
        World.Play("press MainMenuEventListner.Fb", "press MainMenuEventListner.ShowSettings");
        // The Facebook press is checked only through the log line for the URL it opens; the
        // settings press then moves the state to LEVELSETTINGS.
        Assert.Contains("  log: OpenURL " + Constants.FACEBOOK_LINK, World.Log);
        Assert.Equal(GameManager.GameState.LEVELSETTINGS, World.State);
        World.Play("press LevelSettingsMenuEventListner.HideMenu", "press MainMenuEventListner.ShowShopMenu", "press StoreMenuEventListner.BackBtn");
        Assert.Equal(GameManager.GameState.MAINMENU, World.State);
        World.Play("press MainMenuEventListner.Play");
        Assert.Equal(GameManager.GameState.MODESELECTIONMENU, World.State);
        World.Play("press MainMenuEventListner.NormalModeClicked");
        Assert.Equal(GameManager.GameState.VEHICLESELECTIONMENU, World.State);
        Assert.True(World.Get<Transform>("VehicleSelection").gameObject.activeSelf);
    }

    /// <summary>
    /// Each row pairs a mode button with the modesUnlockArray entry that gates it; the free and
    /// kids rows both use entry 1.
    /// </summary>
    [Theory]
    [InlineData("FunModeClicked", 2, Constants.GAME_MODE.FUN)]
    [InlineData("FreeModeClicked", 1, Constants.GAME_MODE.FREE)]
    [InlineData("KidsModeClicked", 1, Constants.GAME_MODE.KIDS)]
    [InlineData("InvincibleModeClicked", 3, Constants.GAME_MODE.INVINCIBLE)]
    public void LockedModeOpensTheUnlockPopupAndItsEntryUnlocksIt(string button, int entry, Constants.GAME_MODE mode)
    {
        World.Start();
        World.Play("press MainMenuEventListner.Play", "press MainMenuEventListner." + button);
        Assert.Equal(GameManager.GameState.UNLOCKMODES, World.State);
        // While the mode is locked, the press opens the unlock popup and leaves the mode at
        // NORMAL.
        Assert.Equal(Constants.GAME_MODE.NORMAL, Constants.GameMode);

        // Setting the entry is enough for the same button, pressed again from the popup state, to
        // select its mode and go on to vehicle selection.
        UserPrefs.modesUnlockArray[entry] = true;
        World.Play("press MainMenuEventListner." + button);
        Assert.Equal(mode, Constants.GameMode);
        Assert.Equal(GameManager.GameState.VEHICLESELECTIONMENU, World.State);
    }

    [Fact]
    public void SettingsToggleSoundMusicControlsAndGraphicsAndStoreThem()
    {
        World.Start();
        World.Play("press MainMenuEventListner.ShowSettings", "press LevelSettingsMenuEventListner.ToggleSound");
        // The music is the AudioSource on the SoundManager object; turning sound off mutes it,
        // sets the global AudioListener volume to 0 and swaps the button sprite.
        AudioSource music = Object.FindObjectOfType<SoundManager>().GetComponent<AudioSource>();
        Assert.False(UserPrefs.isSound);
        Assert.True(music.mute);
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal("sprtSoundOff", World.Get<Image>("SoundBtn").sprite.name);
        // The default of 1 makes this assert prove that 0 was written under the "isSound" key.
        Assert.Equal(0, PlayerPrefs.GetInt("isSound", 1));

        // Sound back on with music off still leaves the music muted, so the music flag alone
        // decides that mute.
        World.Play("press LevelSettingsMenuEventListner.ToggleSound", "press LevelSettingsMenuEventListner.ToggleMusic");
        Assert.True(UserPrefs.isSound);
        Assert.False(UserPrefs.isMusic);
        Assert.True(music.mute);

        World.Play("press LevelSettingsMenuEventListner.ChangeControlToTilt", "press LevelSettingsMenuEventListner.SwitchToSecondaryControls",
            "press LevelSettingsMenuEventListner.ChangeRestoLow");
        // Tilt stores accelerometerFactor 1; the pause menu's touch button stores 2 in RaceTests.
        Assert.Equal(1, UserPrefs.accelerometerFactor);
        Assert.Equal("sprtTiltCntrlOn", World.Get<Image>("tiltControl").sprite.name);
        Assert.Equal("sprtSteerCntrlOff", World.Get<Image>("steerControl").sprite.name);
        Assert.True(World.Get<Transform>("secondaryControls").gameObject.activeSelf);
        Assert.False(World.Get<Transform>("primaryControls").gameObject.activeSelf);
        // Quality is read back by level name, so the project's quality levels must include Low and
        // High.
        Assert.Equal("Low", QualitySettings.names[QualitySettings.GetQualityLevel()]);
        World.Play("press LevelSettingsMenuEventListner.ChangeRestoHigh");
        Assert.Equal("High", QualitySettings.names[QualitySettings.GetQualityLevel()]);
    }

    [Fact]
    public void PickingAVehicleStoresItOneBasedAndALockedOneIsRefused()
    {
        World.Start();
        // The unlock array is zero-based and the stored vehicle one-based: index 2 unlocks button
        // 3, so button 4 stays locked and its press is refused, leaving vehicle 1.
        UserPrefs.vehicleUnlockArray[2] = true;
        World.Play("press MainMenuEventListner.Play", "press MainMenuEventListner.NormalModeClicked", "press 4:LevelSelectionMenuListnerNew.OnClick");
        Assert.Equal(1, UserPrefs.currentVehicle);
        World.Play("press 3:LevelSelectionMenuListnerNew.OnClick");
        Assert.Equal(3, UserPrefs.currentVehicle);
        Assert.False(World.Get<LevelSelectionMenuListnerNew>("3").lockedSprite.activeSelf);
        Assert.True(World.Get<LevelSelectionMenuListnerNew>("4").lockedSprite.activeSelf);
    }

    [Fact]
    public void LevelPanelsMoveByOnePanelWithinTheirBoundsAndBackReturnsToModes()
    {
        World.Start();
        World.Play("press MainMenuEventListner.Play", "press MainMenuEventListner.NormalModeClicked", "press LevelSelectionMenuManager.Left");
        RectTransform panel = World.Get<RectTransform>("dragPanel");
        Assert.Equal(0f, panel.anchoredPosition.x);
        // Four Rights stop at -3400, and one Left from there lands on -2500, 900 back. At 900 a
        // step, four presses would reach -3600, so -3400 is held as the far bound, as x 0 is the
        // near one.
        for (int i = 0; i < 4; i++) World.Play("press LevelSelectionMenuManager.Right");
        Assert.Equal(-3400f, panel.anchoredPosition.x);
        World.Play("press LevelSelectionMenuManager.Left");
        Assert.Equal(-2500f, panel.anchoredPosition.x);
        World.Play("press LevelSelectionMenuManager.Back");
        Assert.Equal(GameManager.GameState.MODESELECTIONMENU, World.State);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void LoadingMutesMusicLoadsGameSceneAndStartsGameplayWithMusicBackOnlyIfItWasOn(bool musicOn)
    {
        World.Start();
        if (!musicOn) World.Play("press MainMenuEventListner.ShowSettings", "press LevelSettingsMenuEventListner.ToggleMusic", "press LevelSettingsMenuEventListner.HideMenu");
        World.Play("press MainMenuEventListner.Play", "press MainMenuEventListner.NormalModeClicked", "press MainMenuEventListner.Play");
        Assert.Equal(GameManager.GameState.LOADING, World.State);
        // Loading clears isMusic whether or not it was on.
        Assert.False(UserPrefs.isMusic);
        // After one second GameScene is loaded with the music still muted; 2.5 s later gameplay
        // has begun and isMusic holds its value from before loading.
        World.Play("wait 1");
        Assert.Equal("GameScene", Engine.currentScene);
        Assert.True(Object.FindObjectOfType<SoundManager>().GetComponent<AudioSource>().mute);
        World.Play("wait 2.5");
        Assert.Equal(GameManager.GameState.GAMEPLAY, World.State);
        Assert.Equal(musicOn, UserPrefs.isMusic);
        AudioSource music = Object.FindObjectOfType<SoundManager>().GetComponent<AudioSource>();
        Assert.Equal(!musicOn, music.mute);
        Assert.Equal("gameplay", music.clip.name);
        Assert.False(UserPrefs.isMultiplayerMode);
        Assert.Null(Object.FindObjectOfType<LoadingMenuEventListner>());
    }

    [Fact]
    public void AnotherModeLoadsTheOnlineSceneAsMultiplayer()
    {
        World.Start();
        // Entry 1 unlocks the free mode, whose Play loads the Photon scene and marks the session
        // multiplayer, where the normal mode loaded GameScene.
        UserPrefs.modesUnlockArray[1] = true;
        World.Play("press MainMenuEventListner.Play", "press MainMenuEventListner.FreeModeClicked", "press MainMenuEventListner.Play", "wait 0.1");
        Assert.Equal("Classic Runner Photon MultiPlayer", Engine.currentScene);
        Assert.True(UserPrefs.isMultiplayerMode);
    }

    [Fact]
    public void SoundPlaysEffectsBySoundStateOnlyWithSoundOnAndSwapsMusic()
    {
        World.Start();
        SoundManager sound = Object.FindObjectOfType<SoundManager>();
        GameManager game = SingeltonBase<GameManager>.Instance;
        // Effects play as one-shots on gamePlayEffectsSource, whose last clip is read back; with
        // sound off, a crash leaves the click as the last one.
        game.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        Assert.Same(sound.buttonClickSound, sound.gamePlayEffectsSource.lastOneShot);
        UserPrefs.isSound = false;
        game.ChangeState(GameManager.SoundState.CRASH);
        Assert.Same(sound.buttonClickSound, sound.gamePlayEffectsSource.lastOneShot);
        UserPrefs.isSound = true;
        game.ChangeState(GameManager.SoundState.CRASH);
        Assert.Same(sound.vehicleCrashSound, sound.gamePlayEffectsSource.lastOneShot);

        // NONE picks the background clip by game state: GAMEPLAY gives the gameplay clip at volume
        // 0.7, and STORE, set in the same call as a click, gives the menu clip.
        game.ChangeState(GameManager.GameState.GAMEPLAY);
        game.ChangeState(GameManager.SoundState.NONE);
        Assert.Same(sound.gamePlayBGSound, sound.GetComponent<AudioSource>().clip);
        Assert.Equal(0.7f, sound.GetComponent<AudioSource>().volume);
        game.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
        game.ChangeState(GameManager.SoundState.NONE);
        Assert.Same(sound.menuBGSound, sound.GetComponent<AudioSource>().clip);

        // Muting also disables the main camera's AudioListener, and unmuting restores both.
        game.ChangeState(GameManager.SoundState.MUTESOUND);
        Assert.True(sound.GetComponent<AudioSource>().mute);
        Assert.False(Camera.main.GetComponent<AudioListener>().enabled);
        game.ChangeState(GameManager.SoundState.UNMUTESOUND);
        Assert.False(sound.GetComponent<AudioSource>().mute);
        Assert.True(Camera.main.GetComponent<AudioListener>().enabled);
    }
}
