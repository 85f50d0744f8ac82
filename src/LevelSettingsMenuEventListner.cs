/*
 * Backs the settings menu. Each button switches sound, music, steering mode, graphics quality or
 * the control layout, stores the choice in UserPrefs and updates the matching button sprites. The
 * steering mode is kept in accelerometerFactor as 0 for steer, 1 for tilt and 2 for touch, and
 * quality is kept in resolution from 0 (high) to 2 (low). The steering and quality setters log an
 * analytics design event and request the click sound through the game manager. Start only syncs
 * the sound and music sprites; the control sprites are synced when a control button calls
 * InitializeControls.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSettingsMenuEventListner : MonoBehaviour {
    public Text coinsLabel;
    

    public Image SoundBtn, MusicBtn;
    public Image touchControl, steerControl, tiltControl;
    public Sprite sprtTouchCntrlOn, sprtTouchCntrlOff; 
    public Sprite sprtSteerCntrlOn, sprtSteerCntrlOff; 
    public Sprite sprtTiltCntrlOn, sprtTiltCntrlOff;
    
    public Sprite sprtSoundOn, sprtSoundOff;
    public Sprite sprtMusicOn, sprtMusicOff;
    public GameObject primaryControls; 
    public GameObject secondaryControls;

    void Start() {
        SetSoundButtonState();
        SetMusicButtonState();
    }

    public void ShowShopMenu() {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Shop");
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
    }

    public void HideMenu() {
        Resources.UnloadUnusedAssets();
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
    }

    public void ChangeControlToSteer() {
        UserPrefs.accelerometerFactor = 0;
        SingeltonBase<GAManager>.Instance.LogDesignEvent("SettingsMenu:Controls:Steer");
        // This runs after the new value is stored, so the newly chosen mode is the one
        // highlighted.
        InitializeControls();
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
    }

    public void ChangeControlToTilt() {
        UserPrefs.accelerometerFactor = 1;
        SingeltonBase<GAManager>.Instance.LogDesignEvent("SettingsMenu:Controls:Tilt");
        InitializeControls();
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
    }

    public void ChangeControlToTouch() {
        UserPrefs.accelerometerFactor = 2;
        SingeltonBase<GAManager>.Instance.LogDesignEvent("SettingsMenu:Controls:Touch");
        InitializeControls();
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
    }

    void OnEnable() {
    }

    /// <summary>
    /// Flips isSound, sends the matching mute or unmute request and swaps the sprite. The save and
    /// the global AudioListener volume then follow the new value: 0 when sound is off, 1 when it is
    /// on.
    /// </summary>
    public void ToggleSound() {
        if (UserPrefs.isSound) {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.MUTESOUND);
            UserPrefs.isSound = false;
            SoundBtn.sprite = sprtSoundOff;
        } else {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);
            UserPrefs.isSound = true;
            SoundBtn.sprite = sprtSoundOn;
        }
        UserPrefs.Save();
        AudioListener.volume = !UserPrefs.isSound ? 0.0f : 1.0f;
    }

    /// <summary>
    /// Shows the stored sound setting without changing it, though it still saves UserPrefs.
    /// </summary>
    public void SetSoundButtonState() {
        if (UserPrefs.isSound) {
            SoundBtn.sprite = sprtSoundOn;
        } else {
            SoundBtn.sprite = sprtSoundOff;
        }
        UserPrefs.Save();
    }

    public void SetMusicButtonState() {
        if (UserPrefs.isMusic) {
            MusicBtn.sprite = sprtMusicOn;
        } else {
            MusicBtn.sprite = sprtMusicOff;
        }
        UserPrefs.Save();
    }

    /// <summary>
    /// Unlike ToggleSound, music goes through SoundManager directly and leaves the AudioListener
    /// volume untouched.
    /// </summary>
    public void ToggleMusic() {
        if (UserPrefs.isMusic) {
            SingeltonBase<SoundManager>.Instance.MuteSound();
            UserPrefs.isMusic = false;
            MusicBtn.sprite = sprtMusicOff;
        } else {
            UserPrefs.isMusic = true;
            SingeltonBase<SoundManager>.Instance.UnMuteSound();
            MusicBtn.sprite = sprtMusicOn;
        }
        UserPrefs.Save();
    }

    /// <summary>
    /// Clears all three control sprites to off, then lights only the one that matches
    /// accelerometerFactor. A value outside 0..2 leaves all three off.
    /// </summary>
    public void InitializeControls() {

        Reset();
        if (UserPrefs.accelerometerFactor == 0) {
            steerControl.sprite = sprtSteerCntrlOn;
        } else if (UserPrefs.accelerometerFactor == 1) {
            tiltControl.sprite = sprtTiltCntrlOn;
        } else if (UserPrefs.accelerometerFactor == 2) {
            touchControl.sprite = sprtTouchCntrlOn;
        } 
    }
    private void Reset() {
        steerControl.sprite = sprtSteerCntrlOff;
        tiltControl.sprite = sprtTiltCntrlOff;
        touchControl.sprite = sprtTouchCntrlOff;
    }

    public void ChangeRestoHigh() {
        UserPrefs.resolution = 0;
        SingeltonBase<GAManager>.Instance.LogDesignEvent("SettingsMenu:Graphics:High");
        ChangeRes();
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);

    }

    public void ChangeRestoMed() {
        UserPrefs.resolution = 1;
        SingeltonBase<GAManager>.Instance.LogDesignEvent("SettingsMenu:Graphics:Med");
        ChangeRes();
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);

    }

    public void ChangeRestoLow() {
        UserPrefs.resolution = 2;
        SingeltonBase<GAManager>.Instance.LogDesignEvent("SettingsMenu:Graphics:Low");
        ChangeRes();
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
    }

    /// <summary>
    /// Quality levels run opposite to resolution: resolution 0 (high) selects level 2, and
    /// resolution 2 (low) selects level 0. Passing true also applies the expensive changes, such as
    /// anti-aliasing.
    /// </summary>
    public void ChangeRes() {
        QualitySettings.SetQualityLevel(2 - UserPrefs.resolution, true);
    }

    /// <summary>
    /// Shows exactly one of the two control layouts, chosen by isPrimaryControls. This is separate
    /// from InitializeControls, which only sets sprites.
    /// </summary>
    private void initializeControls() {

        if (UserPrefs.isPrimaryControls) {
            secondaryControls.SetActive(false);
            primaryControls.SetActive(true);
        } else {
            secondaryControls.SetActive(true);
            primaryControls.SetActive(false);
        }
    }
    public void SwitchToSecondaryControls() {
        UserPrefs.isPrimaryControls = false;
        initializeControls();
    }
    public void SwitchToPrimaryControls() {
        UserPrefs.isPrimaryControls = true;
        initializeControls();
    }

   
    /// <summary>
    /// Logs the visit and opens the privacy policy address held in Constants.
    /// </summary>
    public void PrivacyPolicy() {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:PrivacyPolicy");
        Application.OpenURL(Constants.PRIVACY_POLICY_LINK);
    }

   

}
