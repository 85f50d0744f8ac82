using UnityEngine;

/// <summary>
/// Rating prompt. Yes and No both return to the previous screen.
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
        // Answering Yes is remembered in UserPrefs.isRatesUS, and the level-complete screen follows, as on No.
        UserPrefs.isRatesUS = true;
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.Instance.GetPreviousGameState());
    }

    public void onClickNo()
    {
        // Answering No is remembered in UserPrefs.RateUsNeverClicked.
        UserPrefs.RateUsNeverClicked = true;
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.Instance.GetPreviousGameState());
    }
}
