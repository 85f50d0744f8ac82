/*
 * Pause menu built on Unity UI images that silences the AudioListener while shown and restores it
 * on destroy according to UserPrefs.isSound. It lets the player choose the control scheme, toggle
 * sound and music, restart, resume or exit, and setting changes are written to UserPrefs. The
 * control choice is stored as UserPrefs.accelerometerFactor and mirrored by swapping on/off
 * sprites on three images. A separate pair of methods switches between the primary and secondary
 * control panels.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseMenuEventListner : MonoBehaviour
{
    public Image SoundBtn, musicBtn;

    public Image touchControl;
    public Image steerControl;
    public Image tiltControl;

    public Sprite sprtTouchCntrlOn;
    public Sprite sprtTouchCntrlOff;
    public Sprite sprtSteerCntrlOn;
    public Sprite sprtSteerCntrlOff;
    public Sprite sprtTiltCntrlOn;
    public Sprite sprtTiltCntrlOff;
    public Sprite sprtSoundOn, sprtSoundOff;
    public Sprite sprtMusicOn, sprtMusicOff;

    public GameObject primaryControls;
    public GameObject secondaryControls;

    // Use this for initialization
    void Start()
    {
        SubMenusManager.Instance.DisableHud();
        SetSoundButtonState();
        SetMusicButtonState();
    }

    void OnEnable()
    {
        // Volume drops to zero whenever the menu is enabled, which happens before Start runs.
        // OnDestroy is what restores it.
        AudioListener.volume = 0f;
    }

    void OnDestroy()
    {
        //resume sound only when user wants
        if (UserPrefs.isSound)
        {
            // Unmutes only when the player has sound on, then sets the listener volume to match.
            GameManager.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);
        }

        AudioListener.volume = UserPrefs.isSound ? 1f : 0f;
    }

    public void ChangeControlToSteer()
    {
        // Steer is 0, tilt is 1 and touch is 2, and InitializeControls reads the same values.
        UserPrefs.accelerometerFactor = 0;
        InitializeControls();
    }

    public void ChangeControlToTilt()
    {
        UserPrefs.accelerometerFactor = 1;
        InitializeControls();
    }

    public void ChangeControlToTouch()
    {
        UserPrefs.accelerometerFactor = 2;
        InitializeControls();
    }

    public void ToggleSound()
    {
        if (UserPrefs.isSound)
        {
            GameManager.Instance.ChangeState(GameManager.SoundState.MUTESOUND);
            UserPrefs.isSound = false;
            SoundBtn.sprite = sprtSoundOff;
        }
        else
        {
            GameManager.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);
            UserPrefs.isSound = true;
            SoundBtn.sprite = sprtSoundOn;
        }
        // The listener volume follows the new setting immediately, not only when the menu is
        // destroyed.
        AudioListener.volume = UserPrefs.isSound ? 1f : 0f;
        UserPrefs.Save();
    }

    public void ToggleMusic()
    {
        if (UserPrefs.isMusic)
        {
            // Music uses SoundManager's mute calls, separate from the sound state that ToggleSound
            // changes.
            SoundManager.Instance.MuteSound();
            UserPrefs.isMusic = false;
            musicBtn.sprite = sprtMusicOff;
        }
        else
        {
            SoundManager.Instance.UnMuteSound();
            UserPrefs.isMusic = true;
            musicBtn.sprite = sprtMusicOn;
        }
        UserPrefs.Save();
    }

    public void SetMusicButtonState()
    {
        if (UserPrefs.isMusic)
        {
            musicBtn.sprite = sprtMusicOn;
        }
        else
        {
            musicBtn.sprite = sprtMusicOff;
        }
        UserPrefs.Save();
    }

    public void InitializeControls()
    {
        // All three images switch to their off sprite first, so only the current scheme shows as
        // on. A factor outside 0 to 2 leaves all three off.
        Reset();

        if (UserPrefs.accelerometerFactor == 0)
        {
            steerControl.sprite = sprtSteerCntrlOn;
        }
        else if (UserPrefs.accelerometerFactor == 1)
        {
            tiltControl.sprite = sprtTiltCntrlOn;
        }
        else if (UserPrefs.accelerometerFactor == 2)
        {
            touchControl.sprite = sprtTouchCntrlOn;
        }
    }

    /// <summary>
    /// Unity also calls a method with this name in the editor when the component is added or reset.
    /// </summary>
    void Reset()
    {
        steerControl.sprite = sprtSteerCntrlOff;
        tiltControl.sprite = sprtTiltCntrlOff;
        touchControl.sprite = sprtTouchCntrlOff;

    }

    public void onClickRestart()
    {
        GameManager.Instance.ChangeState(GameManager.GameState.SHOWAD);
        UserPrefs.Save();
        Time.timeScale = 1f;
        Resources.UnloadUnusedAssets();
        SubMenusManager.Instance.DestroyHud();
        Resources.UnloadUnusedAssets();
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
        if (UserPrefs.isAudioDisabled)
        {
            UserPrefs.isSound = true;
            UserPrefs.isAudioDisabled = false;
        }
        // Restart spawns the loading prefab from the Resources path MenusNew/Loading after setting
        // the loading state.
        Instantiate(Resources.Load("MenusNew/Loading"));
    }

    public void onClickResume()
    {
        UserPrefs.Save();
        Time.timeScale = 1f;
        // Resume turns the rocket idle sound back on, returns to the state before the pause, and
        // then shows the HUD.
        RocketGameplayManager.Instance.playerHandler.SetRocketIdleSound(true);
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.Instance.GetPreviousGameState());
        SubMenusManager.Instance.EnableHud();
    }

    public void onClickExit()
    {
        AdsManager.Instance.startTiming = false;
        GameManager.Instance.ChangeState(GameManager.GameState.SHOWAD);
        UserPrefs.Save();
        Time.timeScale = 1f;
        Resources.UnloadUnusedAssets();
        GameManager.Instance.ChangeState(GameManager.GameState.GAMEPLAYEXIT);
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
        if (UserPrefs.isAudioDisabled)
        {
            UserPrefs.isSound = true;
            UserPrefs.isAudioDisabled = false;
        }
    }

    public void SetSoundButtonState()
    {
        if (UserPrefs.isSound)
        {
            SoundBtn.sprite = sprtSoundOn;
        }
        else
        {
            SoundBtn.sprite = sprtSoundOff;
        }
        UserPrefs.Save();
    }

    /// <summary>
    /// This method differs from the public InitializeControls only by case. It shows exactly one of
    /// the two control panels, based on UserPrefs.isPrimaryControls.
    /// </summary>
    void initializeControls()
    {
        if (UserPrefs.isPrimaryControls)
        {
            secondaryControls.SetActive(false);
            primaryControls.SetActive(true);
        }
        else
        {
            secondaryControls.SetActive(true);
            primaryControls.SetActive(false);
        }
    }

    public void SwitchToSecondaryControls()
    {
        UserPrefs.isPrimaryControls = false;
        initializeControls();
    }

    public void SwitchToPrimaryControls()
    {
        UserPrefs.isPrimaryControls = true;
        initializeControls();
    }
}
