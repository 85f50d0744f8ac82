/*
 * Drives a horizontally paged level selection panel. Left and Right shift a target x offset by 900
 * units, clamped to -3400..0, and Update copies that offset to the panel every frame, so it jumps
 * with no easing. RefreshStatus works out the panel that holds the last unlocked level and
 * collects every level button in the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionMenuManager : MonoBehaviour {

    public static LevelSelectionMenuListnerNew[] levelsArray;
    public RectTransform dragPanel;
    private int levelsPerPanel = 8;
    private Vector2 MoveVector = Vector2.zero;    // used to move to the required panel
    private int currentPanel;

    void Start() {
        MoveVector.x =dragPanel.anchoredPosition.x; 
        RefreshStatus();   
    }

    public void RefreshStatus() {

        // Integer division by 8 maps the unlock count to a panel index: 9 unlocked gives (9-1)/8 =
        // 1, the second panel, and 8 unlocked gives 0.
        int opened = (UserPrefs.unlockLevelsArrays[0]-1) / levelsPerPanel;
        currentPanel = opened;
        levelsArray = FindObjectsOfType<LevelSelectionMenuListnerNew>();
    }

    void Update() {
        dragPanel.anchoredPosition = MoveVector;
    }
   
    public void Back() {

        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        SingeltonBase<MenuManager>.Instance.SwitchPreviousMenu();
    }

    public void Shop() {
        Resources.UnloadUnusedAssets();
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
    }

    public void UnlockAllLevels() {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.UNLOCKALLLEVELS);
    }
    public void Left() {
        MoveVector.x = Mathf.Clamp(MoveVector.x + 900, -3400, 0);
    }
    public void Right() {
        // Starting from 0, repeated presses give -900, -1800, -2700, then -3400 at the clamp. From
        // -3400, Left gives -2500, so the steps no longer land on the same multiples of 900.
        MoveVector.x = Mathf.Clamp(MoveVector.x - 900, -3400, 0);
    }

}
