/*
 * Runs the in-race HUD. On Start it fills the level and track labels from UserPrefs.currentLevel,
 * hides the score bar and high score panel, shows the stored coin total, hides the steering wheel,
 * logs level-start analytics and registers this GameObject with SubMenusManager. Button handlers
 * pause the game, start the level, and nudge the camera's height and distance, saving each change
 * to UserPrefs. Timed steps are chained through Invoke by method name, so renaming those target
 * methods silently breaks the delays.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class HUDMenuEventListner : MonoBehaviour
{
	public float scoreMultiplier = 1f;
	public GameObject[] FilledHearts;
	public GameObject[] EmptyHearts;
	public GameObject filledLivesParent;
	public GameObject emptyLivesParent;
	public GameObject coinPanel;
	public GameObject highScorePanel;
	public Text highscoreText;
	public Animator anim;
	public bool isScoreRunning;
	public GameObject tapToContinueButton;
	public TweenScale tweenscaleScript;
	public TweenPosition tweenpostionScript;
	public int levelNumber;
	public Text LevelNumberText;
	public steering steeringWheel;
	public GamePlayHandler gameplayHandler;
	public Text coinsText;
	public CameraHandler ch;
	public Text height;
	public Text distance;

	public Text speed;
	public Text scoreText;
	float score;
	public Canvas CVR;
	public LevelsManager levelsManager;

	public GameObject timerObject;
	public Text timeText;

	private bool isInitiated;

	public GameObject currentScoreBar;
	public GameObject _player;
	public GameObject tapToPlay, tapToPlayText;
	public Text CarRank;

	public Slider _EndLineDistance;

	public Text TrackNo;

	private int currentTutorialPanel;

	// Use this for initialization
	void Start()
	{
		// Both labels show the raw level number; for level 4 they read "LEVEL 4" and "TRACK 4".
		LevelNumberText.text = "LEVEL "+UserPrefs.currentLevel;
		TrackNo.text = "TRACK " + UserPrefs.currentLevel;
		currentScoreBar.SetActive(false);
		highScorePanel.SetActive(false);
		// Leaves isScoreRunning false and also hides currentScoreBar.
		stopScoreCounting();
		coinsText.text = UserPrefs.totalCoins.ToString();
		updateCoinText(UserPrefs.totalCoins);

		steeringWheel.gameObject.SetActive(false);
		// Clears CPShown on GameManager at each HUD start.
		SingeltonBase <GameManager>.Instance.CPShown = false;

		// Both analytics calls put the level number into the event strings: level 4 logs
		// "CareerMode:LevelStartLevelNumber:4" and a progression event ending in "LevelNumber4".
		SingeltonBase<GAManager>.Instance.LogDesignEvent("CareerMode:LevelStartLevelNumber:" + UserPrefs.currentLevel);

		SingeltonBase<GAManager>.Instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, "LevelStart", "CareerMode", "LevelNumber"+UserPrefs.currentLevel);

		SingeltonBase<SubMenusManager>.Instance.SetHud(this.gameObject);

		// Set only after every setup step above has run.
		isInitiated = true;
	}
	// Update is called once per frame
	void Update()
	{
		// Runs every frame, so the score text stays hidden while this component is active;
		// scoreMultiplerStart and scoreMultiplerStop only change its tween and color.
		scoreText.gameObject.SetActive(false);
	}

	public void SetScore(int score, int _totalScore)
	{
	}


	public string TimeFormat(float timeInSeconds)
	{
		TimeSpan t = TimeSpan.FromSeconds(timeInSeconds);
		// Uses only the Minutes and Seconds parts, so hours drop out and fractions truncate:
		// 3725.9 seconds is 1:02:05.9 and formats as "02:05".
		return string.Format("{0:D2}:{1:D2}", t.Minutes, t.Seconds);
	}

	public void EnableTimer(bool status)
	{
		timerObject.SetActive(status);
	}

	public void onClickPauseButton()
	{
		// Pausing is only allowed from GAMEPLAY; clicks in any other state do nothing.
		if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
			return;

		SingeltonBase<RocketGameplayManager>.Instance.playerHandler.SetRocketIdleSound(false);


		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.PAUSED);
		// Freezes scaled time, which also stops Invoke timers; SwitchScene.Start sets it back to 1
		// when its scene starts.
		Time.timeScale = 0;

	}

	public void onClickCameraButton()
	{
		if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
			return;
	}

	public void OnPressHit()
	{
	}

	public void OnReleaseHit()
	{
	}

	public void TurnOnTutorial()
	{
	}

	public void NextTutorial()
	{
		// Invoke counts scaled time, so while timeScale is 0 this 1.5 second delay does not run
		// down.
		Invoke("ShowNextTutorial", 1.5f);
	}
	void ShowNextTutorial()
	{
	}
	void DisableJoystickPanel()
	{
	}
	public void TutorialCompleted()
	{

	}

	public void StartDrift()
	{
	}

	public void EndDrift()
	{
	}

	public void StartVehicle()
	{
	}

	public void activateTapToStart()
	{
	}

	public void Revive()
	{
	}

	public void PlayStartEngineSound()
	{
	}
	void PlayEngineLoopSound()
	{
	}

	public void StartNitrousSoundStart()
	{
	}

	public void StartNitrousSoundStop()
	{
	}

	public void increaseHeight()
	{
		ch.height++;
		// Each press moves the camera one unit with no bound, and the new value is saved to
		// UserPrefs.
		UserPrefs.height = ch.height;
	}

	public void decreaseHeight()
	{
		ch.height--;
		UserPrefs.height = ch.height;
	}

	public void increaseDistance()
	{
		ch.zDistance++;
		UserPrefs.distance = ch.zDistance;
	}

	public void decreaseDistance()
	{
		ch.zDistance --;
		UserPrefs.distance = ch.zDistance;
	}

	public void increaseSpeed()
	{
	}

	public void decreasespeed()
	{
	}


	public void togglePlay()
	{
		gameplayHandler.levelsManagerScript.levelSpawner.StartTheGame();
		// Starts the spawner before turning on the curved world; FindObjectOfType searches the
		// scene on every call.
		FindObjectOfType<RandomizeCurveWorld>().TurnOnCurvedWorld();
	}

	public void updateCoinText(int coins)
	{
		coinsText.text = coins.ToString();
	}

	public void scoreMultiplerStart()
	{
		// Expects a TweenScale component on the score text object.
		scoreText.gameObject.GetComponent<TweenScale>().enabled=true;
		scoreText.color = Color.red;
	}

	public void scoreMultiplerStop()
	{
		scoreText.gameObject.GetComponent<TweenScale>().enabled = false;
		scoreText.color = Color.white;
	}

	public void startTweenScale()
	{
		tweenscaleScript.enabled = true;
		// The scale tween runs for 3 seconds, then startTweenPosition stops it and hides the level
		// label's parent panel; no position tween is changed.
		Invoke("startTweenPosition", 3);
	}

	public void startTweenPosition()
	{
		tweenscaleScript.enabled = false;
		LevelNumberText.gameObject.transform.parent.gameObject.SetActive(false);
	}

	public void disableTapToContinue()
	{
		tapToContinueButton.SetActive(false);
	}

	public void enableTapToContinue()
	{
		tapToContinueButton.SetActive(true);
	}

	public void startScoreCounting()
	{
	}
	public void stopScoreCounting()
	{
		isScoreRunning = false;
		currentScoreBar.SetActive(false);
	}

	public void PlayLevelNumberAnim()
	{
		LevelNumberText.gameObject.transform.parent.gameObject.SetActive(true);
		// The level panel stays up for 4 seconds; the string must match disableLevelNumber
		// exactly.
		Invoke("disableLevelNumber", 4);
	}
	public void disableLevelNumber()
	{
		LevelNumberText.gameObject.transform.parent.gameObject.SetActive(false);
	}

	public void ActivateLivesBars()
	{
	}

	public void DeactivateLivesBars()
	{
	}

	public void activateEmptyLivesBar()
	{
	}

	public void RefreshLivesStatus()
	{
	}
	public void ResetLives()
	{
	}

	public void UpdateEndLineDistance(float _value)
	{
		// The value is passed straight through, so callers must give it in the slider's own min
		// and max range.
		_EndLineDistance.value = _value;
	}
}
