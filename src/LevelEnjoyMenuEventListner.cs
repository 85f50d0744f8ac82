using UnityEngine;

/// <summary>
/// Rating prompt. Yes opens the rating dialog and No returns to the previous screen.
/// </summary>
public class LevelEnjoyMenuEventListner : MonoBehaviour
{
	private UIPanel hudPanel;
    // Use this for initialization
	void Start () {
		SubMenusManager.Instance.DisableHud ();

    }
	
    // Update is called once per frame
    void Update () 
	{
		
	}
	
	void OnEnable()
	{
	
	}
	
    public void onClickYes()
    {
        //should lead user to rate us scene and temporarily stay here...further options are inside rating dailog as this is necessary
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.RATEUS);
    }

    public void onClickNo()
    {
        // Answering No is remembered in UserPrefs.RateUsNeverClicked.
        UserPrefs.RateUsNeverClicked = true;
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.Instance.GetPreviousGameState());
    }
}
