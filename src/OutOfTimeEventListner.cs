/*
 * Out-of-time popup that hides the HUD and silences sound, then lets the player buy extra time
 * with coins, skip, restart or leave. Start turns UserPrefs.isSound off and sets isAudioDisabled.
 * Every button handler checks that flag to switch sound back on, and OnDestroy re-enables the HUD.
 */
using UnityEngine;

public class OutOfTimeEventListner : MonoBehaviour
{
    void OnDestroy()
    {
        SubMenusManager.Instance.EnableHud();
    }
    // Use this for initialization
    void Start()
    {
        SubMenusManager.Instance.DisableHud();

        // The popup hides itself from level 25 on, since level 25 gives 26 > 25. The background is
        // still enabled below.
        if (UserPrefs.currentLevel + 1 > 25)
        {
            NGUITools.SetActive(gameObject, false);
        }
        SubMenusManager.Instance.EnableBackground();

        //stop sound temporarilly
        if (UserPrefs.isSound)
        {
            // isAudioDisabled records that this popup, not the player, turned sound off, so sound
            // is restored only in that case.
            UserPrefs.isSound = false;
            UserPrefs.isAudioDisabled = true;
        }
    }

    public void btnFuel25Clicked()
    {
        // The three buttons pay 150, 300 or 500 coins for 20, 50 or 90 units of time. Sound is
        // restored even when the purchase is refused.
        purchaseFuel(150, 20);
        if (UserPrefs.isAudioDisabled)
        {
            UserPrefs.isSound = true;
            UserPrefs.isAudioDisabled = false;
        }
    }

    public void btnFuel50Clicked()
    {
        purchaseFuel(300, 50);
        if (UserPrefs.isAudioDisabled)
        {
            UserPrefs.isSound = true;
            UserPrefs.isAudioDisabled = false;
        }
    }

    public void btnFuel75Clicked()
    {
        purchaseFuel(500, 90);
        if (UserPrefs.isAudioDisabled)
        {
            UserPrefs.isSound = true;
            UserPrefs.isAudioDisabled = false;
        }
    }


    public void btnHomeClicked()
    {
        GameManager.Instance.ChangeState(GameManager.GameState.SHOWAD);
        GameManager.Instance.ChangeState(GameManager.GameState.GAMEPLAYEXIT);
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.VEHICLESELECTIONMENU);
        if (UserPrefs.isAudioDisabled)
        {
            UserPrefs.isSound = true;
            UserPrefs.isAudioDisabled = false;
        }
    }

    public void btnRestartClicked()
    {
        Time.timeScale = 1f;
        GameManager.Instance.ChangeState(GameManager.GameState.SHOWAD);
        SubMenusManager.Instance.DestroyHud();
        Resources.UnloadUnusedAssets();
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
        if (UserPrefs.isAudioDisabled)
        {
            UserPrefs.isSound = true;
            UserPrefs.isAudioDisabled = false;
        }
        // Reloads the current scene directly after switching the state to gameplay.
        Application.LoadLevel(Application.loadedLevel);
    }

    public void btnSkipClicked()
    {
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELSKIP);
        if (UserPrefs.isAudioDisabled)
        {
            UserPrefs.isSound = true;
            UserPrefs.isAudioDisabled = false;
        }
    }


    public void purchaseFuel(int price, int fuel)
    {
        // The purchase needs strictly more coins than the price, so exactly 150 coins cannot buy
        // the 150 option. Otherwise nothing happens and the popup stays open.
        if (UserPrefs.totalCoins > price)
        {
            GAManager.Instance.LogDesignEvent("CoinCons:LevelTimeUp:Boost:tb" + price + ":Lvl#" + UserPrefs.currentLevel);
            GameManager.Instance.SubtractCoins(price);
            GameManager.Instance.AddTime(fuel);
            UserPrefs.Save();
            Resources.UnloadUnusedAssets();
            GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
        }
    }
}
