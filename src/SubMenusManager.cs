/*
 * Keeps one popup on screen at a time, picked by game state and loaded by path from Resources, and
 * finds, shows, hides or destroys the HUD and a tagged background. SwitchMenu destroys the popup
 * it last created, then builds the one mapped to the new state. Seven states (LEVELCOMPLETE,
 * CRASHED, GAMEOVER, REVIVE, LEVELENJOY, RATEUS, PAUSED) first ask GameManager to change to the
 * MUTESOUND sound state. The HUD Canvas is looked up by type on first use and cached, while the
 * separate hud object is handed in through SetHud and only used by DestroyHud.
 */
using UnityEngine;

/// <summary>
/// This Script Manages To Create Popups and Destroy them.
/// And also to find the HUD and enable or disable it.
/// </summary>

public class SubMenusManager : SingeltonBase <SubMenusManager>
{
	/// <summary>
	/// Currently playing Popup at the moment.
	/// </summary>
	private GameObject currentPopup;

	/// <summary>
	/// The HUD panel.
	/// </summary>
	private Canvas hudPanel;
	
	/// <summary>
	/// The steer.
	/// </summary>
	private GameObject steer;
	
	/// <summary>
	/// The hud.
	/// </summary>
	private GameObject hud;
	
	/// <summary>
	/// The hud script.
	/// </summary>
	private HUDMenuEventListner hudScript;
	
	/// <summary>
	/// The social manager.
	/// Reference addd For Prime31 For Having A single Call
	/// </summary>
	public Prime31.SocialManager socialManager;
	
	/// <summary>
	/// Start this instance. For Initialization.
	/// </summary>
	void Start()
	{
		// The whole object survives scene loads, so the cached HUD Canvas and the hud field can
		// outlive the scene they came from.
		DontDestroyOnLoad(gameObject);
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update()
	{
		
	}
	
	/// <summary>
	/// Switchs the menu.
	/// </summary>
	/// <param name="currentGameState">Current game state.</param>
	public void SwitchMenu(GameManager.GameState currentGameState )
	{
		// Runs before the switch, so every call closes the previous popup, even for a state with
		// no case. Unity defers Destroy to the end of the frame, so the old and new popups exist
		// together for that frame.
		Destroy(currentPopup);
		
		switch(currentGameState)
		{
			// The sound state is changed before the popup is instantiated, in the same order in
			// each of the seven muting cases.
			case GameManager.GameState.LEVELCOMPLETE : SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.MUTESOUND);
				// If no prefab exists at this path, Resources.Load returns null and Instantiate
				// throws, so each path must match an asset under a Resources folder.
				currentPopup=Instantiate(Resources.Load("MenusNew/SubMenusNew/LevelComplete")) as GameObject;
				break;
			
			case GameManager.GameState.CRASHED : SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.MUTESOUND);
				currentPopup=Instantiate(Resources.Load("MenusNew/SubMenusNew/LevelCrashMenuNew")) as GameObject;
				break;
			
			case GameManager.GameState.GAMEOVER : SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.MUTESOUND);
				currentPopup=Instantiate(Resources.Load("MenusNew/SubMenusNew/GameOverMenu")) as GameObject;
				break;
			
			case GameManager.GameState.REVIVE : SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.MUTESOUND);
				currentPopup=Instantiate(Resources.Load("MenusNew/SubMenusNew/ReviveMenu")) as GameObject;
				break;
			
			case GameManager.GameState.NEWVEHICLEUNLOCKED : currentPopup=Instantiate(Resources.Load("MenusNew/SubMenusNew/NewVehicleUnlocked")) as GameObject;
				break;
			
			case GameManager.GameState.OUTOFCOINS : currentPopup=Instantiate(Resources.Load("MenusNew/SubMenusNew/OutOfCoins")) as GameObject;
				break;
			
			case GameManager.GameState.LEVELOUTOFTIME : currentPopup=Instantiate(Resources.Load("MenusNew/SubMenusNew/LevelOutOfTime")) as GameObject;
				break;
			
			case GameManager.GameState.UNLOCKMODES: currentPopup=Instantiate(Resources.Load("MenusNew/SubMenusNew/UnlockModes")) as GameObject;
				break;
			
			case GameManager.GameState.LEVELENJOY  : SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.MUTESOUND);
				currentPopup=Instantiate(Resources.Load("MenusNew/SubMenusNew/LevelRateUs")) as GameObject;
				break;
			
			// LEVELENJOY and RATEUS load the same prefab and both mute.
			case GameManager.GameState.RATEUS : SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.MUTESOUND);
				currentPopup=Instantiate(Resources.Load("MenusNew/SubMenusNew/LevelRateUs")) as GameObject;
				break;
			
			// LEVELSETTINGS and STORE load from MenusNew, not from the SubMenusNew folder that the
			// other cases use.
			case GameManager.GameState.LEVELSETTINGS: currentPopup=Instantiate(Resources.Load("MenusNew/LevelSettings")) as GameObject;
				
				break;
			
			case GameManager.GameState.EPISODEUNLOCK : currentPopup=Instantiate(Resources.Load("MenusNew/SubMenusNew/UnlockLevelMenuNew")) as GameObject;
				break;
			
			case GameManager.GameState.VEHICLEUNLOCK  : currentPopup=Instantiate(Resources.Load("MenusNew/SubMenusNew/VehicleUpgradeConfirmation")) as GameObject;
				break;
			
			case GameManager.GameState.STORE: currentPopup=Instantiate(Resources.Load("MenusNew/StoreMenu")) as GameObject;
				break;
			
			case GameManager.GameState.UNLOCKALLLEVELS: currentPopup=Instantiate(Resources.Load("MenusNew/SubMenusNew/UnlockAllLevelsPopup")) as GameObject;
				break;
			
			case GameManager.GameState.PAUSED: SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.MUTESOUND);
				currentPopup=Instantiate(Resources.Load("MenusNew/SubMenusNew/PauseMenu")) as GameObject;
				break;
			
			// VEHICLEUNLOCK and all five CONFIRM upgrade states share this prefab, so nothing here
			// tells them apart.
			case GameManager.GameState.CONFIRMENGINEUPGRADE : currentPopup=Instantiate(Resources.Load("MenusNew/SubMenusNew/VehicleUpgradeConfirmation")) as GameObject;
				break;
			
			case GameManager.GameState.CONFIRMSTEERINGUPGRADE  : currentPopup=Instantiate(Resources.Load("MenusNew/SubMenusNew/VehicleUpgradeConfirmation")) as GameObject;
				break;
			
			case GameManager.GameState.CONFIRMBRAKESUPGRADE  : currentPopup=Instantiate(Resources.Load("MenusNew/SubMenusNew/VehicleUpgradeConfirmation")) as GameObject;
				break;
			
			case GameManager.GameState.CONFIRMCOLORUPGRADE   : currentPopup=Instantiate(Resources.Load("MenusNew/SubMenusNew/VehicleUpgradeConfirmation")) as GameObject;
				break;
			
			case GameManager.GameState.CONFIRMWHEELUPGRADE  : currentPopup=Instantiate(Resources.Load("MenusNew/SubMenusNew/VehicleUpgradeConfirmation")) as GameObject;
				break;
			
			case GameManager.GameState.OUTOFCOINSWHEELUPGRADE : currentPopup=Instantiate(Resources.Load("MenusNew/SubMenusNew/LevelBuyCoin")) as GameObject;
				break;
			
			case GameManager.GameState.UNLOCKALL  : currentPopup=Instantiate(Resources.Load("MenusNew/SubMenusNew/UnlockAllPopup")) as GameObject;
				break;
			
			// Creates nothing, so this state only closes the current popup; currentPopup still
			// holds the destroyed object.
			case GameManager.GameState.TWEETDAILOG  : break;
			
			case GameManager.GameState.MODEUNLOCKED : currentPopup=Instantiate(Resources.Load("MenusNew/SubMenusNew/ModeUnlocked")) as GameObject;
				break;
			
			case GameManager.GameState.EPISODELOCKED : currentPopup=Instantiate(Resources.Load("MenusNew/SubMenusNew/EpisodeLocked")) as GameObject;
				break;
			
			case GameManager.GameState.NEWEPISODEUNLOCKED : currentPopup=Instantiate(Resources.Load("MenusNew/SubMenusNew/NewEpisodeUnlocked")) as GameObject;
				break;
			
			case GameManager.GameState.VEHICLENOTUNLOCKED: currentPopup=Instantiate(Resources.Load("MenusNew/SubMenusNew/LevelNotUnLocked")) as GameObject;
				break;
			
			case GameManager.GameState.DOUBLEREWARD : currentPopup=Instantiate(Resources.Load("MenusNew/SubMenusNew/DoubleCoinsReward")) as GameObject;
			break;
			
			case GameManager.GameState.FREECOINS : currentPopup=Instantiate(Resources.Load("MenusNew/SubMenusNew/FreeCoinsReward")) as GameObject;
			break;
		}
	}
	
	/// <summary>
	/// Sets the social manager.
	/// </summary>
	/// <param name="scMan">Sc man.</param>
	public void SetSocialManager(Prime31.SocialManager scMan)
	{
		socialManager=scMan;
	}
	
	/// <summary>
	/// Disables the hud.
	/// </summary>
	public void DisableHud()
	{
		// Searches only while nothing is cached; with no HUDMenuEventListner in the scene hudPanel
		// stays null and the method does nothing.
		if(hudPanel==null && FindObjectOfType(typeof(HUDMenuEventListner)))
		{
			hudPanel=((HUDMenuEventListner)(FindObjectOfType(typeof(HUDMenuEventListner)))).GetComponent<Canvas>();
		}
		
		// Unity's bool conversion is false both for null and for a Canvas destroyed by a scene
		// change.
		if(hudPanel)
			hudPanel.enabled=false;
	}

	/// <summary>
	/// Sets the hud.
	/// </summary>
	/// <param name="temp">Temp.</param>
	public void SetHud(GameObject temp)
	{
		// Only DestroyHud reads this field; DisableHud and EnableHud work on the Canvas found by
		// type instead.
		hud = temp;
	}
	
	/// <summary>
	/// Destroys the hud.
	/// </summary>
	public void DestroyHud()
	{
		// False when SetHud was never called or the object is already destroyed, so a second call
		// does nothing.
		if(hud)
		{
			Destroy(hud);
		}
	}
	
	/// <summary>
	/// Enables the hud.
	/// </summary>
	public void EnableHud()
	{
		// Unity's == treats a destroyed Canvas as null, so the lookup reruns after the old HUD is
		// gone. The method needs a HUDMenuEventListner in the scene, because unlike DisableHud it
		// checks for none before using the result.
		if(hudPanel==null)
		{
			hudPanel=((HUDMenuEventListner)(FindObjectOfType(typeof(HUDMenuEventListner)))).GetComponent<Canvas>();
		}
		
		hudPanel.enabled=true;
	}
	
	public void EnableBackground()
	{
		// Returns an active object with this tag, or null when there is none, in which case
		// nothing changes.
		GameObject bgPanel=GameObject.FindGameObjectWithTag("SubMenuBackground");
		
		if(bgPanel!=null)
		{
			// The tagged object must carry a UITexture; x and y are kept and only z is set to 0.
			bgPanel.GetComponent<UITexture>().enabled=true;
			bgPanel.transform.position=new Vector3(bgPanel.transform.position.x,bgPanel.transform.position.y,0f);
		}
	}

}
