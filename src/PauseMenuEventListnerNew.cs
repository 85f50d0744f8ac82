/*
 * NGUI-based pause menu that mutes the AudioListener and hides the HUD while open, and shows the
 * next locked vehicle as a preview. It offers control, sound, restart, resume and exit actions,
 * each logging a PauseMenu design event. Restart and exit reload scenes with
 * Application.LoadLevel, while resume returns to the previous game state. Volume goes back to 1 on
 * leaving only when UserPrefs.isSound is on, and OnDestroy re-enables the HUD.
 */
using UnityEngine;

public class PauseMenuEventListnerNew : MonoBehaviour
{
    public UILabel coinsLabel;
    public GameObject soundBtn;
    public GameObject touchControl;
    public GameObject steerControl;
    public GameObject tiltControl;
    public UISprite vehicleSprite;
    public UILabel lockedLbl;
    public UILabel toUnlock;
    public UISprite coinsSprite;
    public UISprite lockSprite;
    /// <summary>
    /// Sprite names for the vehicle preview, indexed by the position of the first locked vehicle.
    /// </summary>
    string[] vehicleSpritesNames = new string[5] { "01", "02", "03", "04", "05" };

    // Use this for initialization
    void Start()
    {
        SubMenusManager.Instance.DisableHud();
        AudioListener.volume = 0f;
        SetSoundButtonState();
        InitializeControls();
        int k = 0;
        // Finds the first locked vehicle: unlock flags true, true, false give k = 2 and sprite
        // "03".
        for (int i = 0; i < UserPrefs.vehicleUnlockArray.Length; i++)
        {
            if (!UserPrefs.vehicleUnlockArray[i])
            {
                k = i;
                break;
            }
        }

        
        // k stays 0 both when every vehicle is unlocked and when the first one is locked. Either
        // way a random vehicle shows and the lock and price labels are hidden.
        if (k != 0)
        {
            vehicleSprite.spriteName = vehicleSpritesNames[k];
        }
        else
        {
            // The integer Random.Range excludes its upper bound, so this picks an index from 0 to
            // 4.
            vehicleSprite.spriteName = vehicleSpritesNames[Random.Range(0, 5)];
            lockedLbl.enabled = false;
            toUnlock.enabled = false;
            coinsLabel.enabled = false;
            coinsSprite.enabled = false;
            lockSprite.enabled = false;
        }


        SetSoundButtonState();
    }


    void OnDestroy()
    {
        SubMenusManager.Instance.EnableHud();
    }

    // Update is called once per frame
    void Update()
    {

    }


    public void onClickRestart()
    {
        GameManager.Instance.ChangeState(GameManager.GameState.SHOWAD);
        UserPrefs.Save();
        Time.timeScale = 1f;
        Resources.UnloadUnusedAssets();
        // The HUD is found by its "Hud" tag and destroyed before the scene reloads.
        Destroy(GameObject.FindGameObjectWithTag("Hud"));
        Resources.UnloadUnusedAssets();
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
        // Volume is restored only for players with sound on. Otherwise it stays at the 0 set in
        // Start.
        if (UserPrefs.isSound)
        {
            AudioListener.volume = 1f;
        }
        GAManager.Instance.LogDesignEvent("PauseMenu:Restart");
        Application.LoadLevel(Application.loadedLevel);
    }

    public void onClickResume()
    {
        UserPrefs.Save();
        Time.timeScale = 1f;
        if (UserPrefs.isSound)
        {
            AudioListener.volume = 1f;
        }
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.Instance.GetPreviousGameState());
        GAManager.Instance.LogDesignEvent("PauseMenu:Resume");
    }

    public void onClickExit()
    {
        GameManager.Instance.ChangeState(GameManager.GameState.SHOWAD);
        Time.timeScale = 1f;
        Resources.UnloadUnusedAssets();
        GameManager.Instance.ChangeState(GameManager.GameState.GAMEPLAYEXIT);
		// The state moves to vehicle selection, and the menus scene is loaded below.
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.VEHICLESELECTIONMENU);
        if (UserPrefs.isSound)
        {
            AudioListener.volume = 1f;
        }
        GAManager.Instance.LogDesignEvent("PauseMenu:Abort");
        Application.LoadLevel("MenusScene");
    }


    void SetSoundButtonState()
    {
        if (UserPrefs.isSound)
        {
            soundBtn.GetComponentInChildren<UISprite>().spriteName = "sound-on";
        }
        else
        {
            soundBtn.GetComponentInChildren<UISprite>().spriteName = "sound-off";
        }
    }



    /*************************************PAUSE MENU CONTROLS & SOUND*******************************/
    public void InitializeControls()
    {
        // Each branch sets all three sprites, with the chosen one active. A factor outside 0 to 2
        // leaves the sprites unchanged.
        if (UserPrefs.accelerometerFactor == 0)
        {
            steerControl.GetComponentInChildren<UISprite>().spriteName = "steering-active";
            tiltControl.GetComponentInChildren<UISprite>().spriteName = "tilt-deactive";
            touchControl.GetComponentInChildren<UISprite>().spriteName = "touch-deactive";
        }
        else if (UserPrefs.accelerometerFactor == 1)
        {
            tiltControl.GetComponentInChildren<UISprite>().spriteName = "tilt-active";
            touchControl.GetComponentInChildren<UISprite>().spriteName = "touch-deactive";
            steerControl.GetComponentInChildren<UISprite>().spriteName = "steering-deactivr";
        }
        else if (UserPrefs.accelerometerFactor == 2)
        {
            touchControl.GetComponentInChildren<UISprite>().spriteName = "touch-active";
            steerControl.GetComponentInChildren<UISprite>().spriteName = "steering-deactivr";
            tiltControl.GetComponentInChildren<UISprite>().spriteName = "tilt-deactive";
        }
    }

    public void ChangeControlToSteer()
    {
        // This uses the same numbering as the other pause menu: steer 0, tilt 1, touch 2.
        UserPrefs.accelerometerFactor = 0;
        GAManager.Instance.LogDesignEvent("PauseMenu:Controls:Steer");
        InitializeControls();
    }

    public void ChangeControlToTilt()
    {
        UserPrefs.accelerometerFactor = 1;
        GAManager.Instance.LogDesignEvent("PauseMenu:Controls:Tilt");
        InitializeControls();
    }

    public void ChangeControlToTouch()
    {
        UserPrefs.accelerometerFactor = 2;
        GAManager.Instance.LogDesignEvent("PauseMenu:Controls:Touch");

        InitializeControls();
    }

    public void ToggleSound()
    {
        if (UserPrefs.isSound)
        {
            UserPrefs.isSound = false;
            // Listener volume, button sprite and mute state change together, and the setting is
            // saved afterwards.
            AudioListener.volume = 0f;
            soundBtn.GetComponentInChildren<UISprite>().spriteName = "sound-off";
            GameManager.Instance.ChangeState(GameManager.SoundState.MUTESOUND);
        }
        else
        {
            UserPrefs.isSound = true;
            AudioListener.volume = 1f;
            soundBtn.GetComponentInChildren<UISprite>().spriteName = "sound-on";
            GameManager.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);
        }
        UserPrefs.Save();

    }
}
