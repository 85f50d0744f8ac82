/*
 * Backs the main menu. It shows the coin total, hides the unlock-all and restore buttons once
 * everything is unlocked, and sends each button to the menu manager, the game manager, analytics
 * or an external page. Each mode button sets Constants.GameMode and moves to the next menu if its
 * flag in UserPrefs.modesUnlockArray is set; otherwise it switches to the unlock-modes state. The
 * share button slides a social panel down once and then disables its own collider.
 */
using UnityEngine;


public class MainMenuEventListner : MonoBehaviour {
    public GameObject socialPanel;
    public GameObject SocialBtn;
    private bool isSharePanelShown = false;
    public UILabel coinsLabel;
    public GameObject modeunlockPopup;
    public GameObject unlockAllBtn, restoreBtn;
    public  GameObject FunlockSprite, KidslockSprite, InvinciblelockSprite, FreelockSprite, FreeSprite;
    void Start() {
        coinsLabel.text = UserPrefs.totalCoins.ToString();
    }

    void Awake() {
        // RefreshStatus runs in Awake, which comes before Start fills the coin label.
        RefreshStatus();
    }

    public void RefreshStatus() {
        if (UserPrefs.isAllUnlocked) {
            unlockAllBtn.SetActive(false);
            restoreBtn.SetActive(false);
        }
        // Index 1 of modesUnlockArray gates free mode and, below, kids mode; when it is set, the
        // free lock sprite is replaced by the unlocked one.
        if (UserPrefs.modesUnlockArray[1] == true)
        {  
            FreelockSprite.SetActive(false);
            FreeSprite.SetActive(true);
        }
    }
    void Update() {
    }

    public void updateCoinsText() {
        coinsLabel.text = UserPrefs.totalCoins.ToString();
    }
    /// <summary>
    /// The click sound plays directly on SoundManager's effects source, and only when sound is on,
    /// rather than through a game manager sound state.
    /// </summary>
    public void Play() {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Play");
        SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
        if (UserPrefs.isSound) {
            SingeltonBase<SoundManager>.Instance.gamePlayEffectsSource.PlayOneShot(SingeltonBase<SoundManager>.Instance.buttonClickSound);
        }
    }

    public void ShowSettings() {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Settings");
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELSETTINGS);
    }
    /// <summary>
    /// The flag makes this one-way: once the panel is open, later calls do nothing, and the
    /// disabled collider stops further taps.
    /// </summary>
    public void ShowSharePanel() {
        if (!isSharePanelShown) {
            SocialBtn.GetComponent<BoxCollider>().enabled = false;
            socialBtnAction(isPressed: true);
            isSharePanelShown = true;
        }
    }

    public void ShowShopMenu() {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Shop");
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
    }

    /// <summary>
    /// One build flag selects a store-specific page; otherwise the link from Constants opens.
    /// </summary>
    public void MoreGames() {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:MoreGames");
        if (UserPrefs.isAmazonBuild) {
            Application.OpenURL("amzn://apps/android?s=com.brilaro");
        } else {
            Application.OpenURL(Constants.ANDROID_MOREGAMES_LINK);
        }
    }

    public void Fb() {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Facebook");
        Application.OpenURL(Constants.FACEBOOK_LINK);
    }

    public void Tweet() {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Twitter");
        Application.OpenURL(Constants.TWITTER_LINK);
    }

    /// <summary>
    /// Normal mode has no unlock check and always moves on to the next menu.
    /// </summary>
    public void NormalModeClicked() {
        Constants.GameMode = Constants.GAME_MODE.NORMAL;
        SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:NormalMode");
        SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
        if (UserPrefs.isSound) {
            SingeltonBase<SoundManager>.Instance.gamePlayEffectsSource.PlayOneShot(SingeltonBase<SoundManager>.Instance.buttonClickSound);
        }
    }
    /// <summary>
    /// Fun mode is gated by index 2. A locked mode opens the unlock-modes state without the click
    /// sound.
    /// </summary>
    public void FunModeClicked() {
        if (UserPrefs.modesUnlockArray[2]) {
            Constants.GameMode = Constants.GAME_MODE.FUN;
            SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:FunMode");
            SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
            if (UserPrefs.isSound) {
                SingeltonBase<SoundManager>.Instance.gamePlayEffectsSource.PlayOneShot(SingeltonBase<SoundManager>.Instance.buttonClickSound);
            }
        } else {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.UNLOCKMODES); 
        }
    }

    public void FreeModeClicked() {
        if (UserPrefs.modesUnlockArray[1]) {
            Constants.GameMode = Constants.GAME_MODE.FREE;
            SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:FreeMode");
            SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
            if (UserPrefs.isSound) {
                SingeltonBase<SoundManager>.Instance.gamePlayEffectsSource.PlayOneShot(SingeltonBase<SoundManager>.Instance.buttonClickSound);
            }
        } else {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.UNLOCKMODES);
        }
    }

    /// <summary>
    /// Kids mode checks index 1, the same flag as free mode, so the two unlock together.
    /// </summary>
    public void KidsModeClicked() {
        if (UserPrefs.modesUnlockArray[1]) {
            Constants.GameMode = Constants.GAME_MODE.KIDS;
            SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:KidsMode");
            SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
            if (UserPrefs.isSound) {
                SingeltonBase<SoundManager>.Instance.gamePlayEffectsSource.PlayOneShot(SingeltonBase<SoundManager>.Instance.buttonClickSound);
            }
        } else {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.UNLOCKMODES);
        }
    }
    /// <summary>
    /// Invincible mode is gated by index 3.
    /// </summary>
    public void InvincibleModeClicked() {
        if (UserPrefs.modesUnlockArray[3]) {
            Constants.GameMode = Constants.GAME_MODE.INVINCIBLE;
            SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:InvincibleMode");
            SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
            if (UserPrefs.isSound) {
                SingeltonBase<SoundManager>.Instance.gamePlayEffectsSource.PlayOneShot(SingeltonBase<SoundManager>.Instance.buttonClickSound);
            }
        } else {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.UNLOCKMODES);
        }
    }
    /// <summary>
    /// Does nothing once isAllUnlocked is set.
    /// </summary>
    public void onClickUnlockAll() {
        if (!UserPrefs.isAllUnlocked) {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.UNLOCKALL);
        }
    }
    public void onClickQueryInventory() {
    }
    /// <summary>
    /// When pressed, this swaps the button sprite and moves the panel 0.8 units down in world y
    /// over 0.4 seconds with cubic easing; the other branch reverses the move. The target is taken
    /// from the current position, so a call made while a move is running offsets from wherever the
    /// panel is at that moment.
    /// </summary>
    private void socialBtnAction(bool isPressed) {
        if (isPressed) {
            SocialBtn.GetComponentInChildren<UISprite>().spriteName = "share-p";
            iTween.MoveTo(socialPanel, iTween.Hash("y", socialPanel.transform.position.y - 0.8f, "time", 0.4, "easetype", iTween.EaseType.easeInOutCubic));
        } else {
            SocialBtn.GetComponentInChildren<UISprite>().spriteName = "share-up";
            iTween.MoveTo(socialPanel, iTween.Hash("y", socialPanel.transform.position.y + 0.8f, "time", 0.4, "easetype", iTween.EaseType.easeInOutCubic));
        }
    }

    /// <summary>
    /// Hides the mode-unlock popup only if it is showing.
    /// </summary>
    public void onClickCross() {
        if (modeunlockPopup.activeSelf) {
            modeunlockPopup.SetActive(false);
        }
    }
}
