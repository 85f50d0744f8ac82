/*
 * Handles the yes and no answers of a buy-coins prompt. On yes, it reads the game state recorded
 * before the prompt and destroys the object tagged for that screen. It then asks the game manager
 * for two state changes, first back to that earlier screen and then to the store. On no, it goes
 * straight back to the recorded state. Every transition asks for the button click sound.
 */
using UnityEngine;

public class LevelBuyCoinListener : MonoBehaviour {

    public UILabel msgLabel;

    /// <summary>
    /// Coin amounts, paired by index with the identifiers below: index 0 is 300000 coins and index
    /// 4 is 5000.
    /// </summary>
    int[] productIdentifiersAmount = { 300000, 125000, 50000, 20000, 5000 };

    /// <summary>
    /// Store product identifiers, ordered from the largest pack to the smallest so they line up
    /// with the amounts above.
    /// </summary>
    string[] productIdentifiers = {"com.brilaro.driving.academy.reloaded.300000coins",
                                      "com.brilaro.driving.academy.reloaded.125000coins",
                                      "com.brilaro.driving.academy.reloaded.50000coins",
                                      "com.brilaro.driving.academy.reloaded.20000coins",
                                      "com.brilaro.driving.academy.reloaded.5000coins"};


    void Start () {
	
	}
	void Update () {
	
    }
    /// <summary>
    /// GetPreviousGameState is read again in each condition. Each listed branch destroys the object
    /// tagged for the screen the player came from, unloads assets nothing references any more, then
    /// changes state twice: back to that screen, then into the store.
    /// </summary>
    public void YesBtnOnBuyCoinClicked()
    {
        if (SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameManager.GameState.CRASHED || SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameManager.GameState.GAMEOVER)
        {
            Destroy(GameObject.FindGameObjectWithTag("LevelBuyCoin"));
            Resources.UnloadUnusedAssets();
            // Crash and game over each come back as themselves, so leaving the store returns to
            // the screen the prompt was opened from.
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, SingeltonBase<GameManager>.Instance.GetPreviousGameState());
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
        }
        else if (SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameManager.GameState.TIMEOVER)
        {
            Destroy(GameObject.FindGameObjectWithTag("LevelBuyCoin"));
            Resources.UnloadUnusedAssets();
            // TIMEOVER is entered again explicitly, which is the same value the condition tested,
            // before the store opens.
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.TIMEOVER);
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
        }

        else if (SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameManager.GameState.VEHICLESELECTIONMENU)
        {
            // This branch destroys the vehicle selection menu itself rather than an object tagged
            // LevelBuyCoin.
            Destroy(GameObject.FindGameObjectWithTag("VehicleSelectionMenu"));
            Resources.UnloadUnusedAssets();
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.VEHICLESELECTIONMENU);
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
        }
        else if (SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameManager.GameState.EPISODEMENU)
        {
            // As in the other menu branches, the tag matches the screen being left.
            Destroy(GameObject.FindGameObjectWithTag("EpisodeMenu"));
            Resources.UnloadUnusedAssets();
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.EPISODEMENU);
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
        }
        else if (SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameManager.GameState.MODESELECTIONMENU)
        {
            Destroy(GameObject.FindGameObjectWithTag("ModeSelectionMenu"));
            Resources.UnloadUnusedAssets();
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MODESELECTIONMENU);
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
        }
        else
        {
            
            // This handles any previous state not listed above: there is no asset unload and no
            // return step, so only the store state is entered.
            Destroy(GameObject.FindGameObjectWithTag("LevelBuyCoin"));
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
        }




    }
    /// <summary>
    /// Declining skips the store and goes back to whatever state was recorded before the prompt.
    /// Nothing is destroyed here.
    /// </summary>
    public void NoBtnOnBuyCoin()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, SingeltonBase<GameManager>.Instance.GetPreviousGameState());

    }



}
