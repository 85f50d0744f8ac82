using UnityEngine;

/// <summary>
/// Picks the level for UserPrefs.currentLevel, runs its time down while the race runs, moves the HUD's
/// finish slider, and opens the crash, fail, complete and out-of-time screens.
/// </summary>
public class LevelsManager : MonoBehaviour
{
	public SpawnManager levelSpawner;
	public Level[] levels;
	[HideInInspector]
	public Level currentLevel;

	private float remainingTime;
	private float startZ;
	private bool isRunning;

	void Awake()
	{
		// Levels are 1-based.
		currentLevel = levels[UserPrefs.currentLevel - 1];
		currentLevel.gameObject.SetActive(true);
		remainingTime = currentLevel.LevelTime;
	}

	void Start()
	{
		SingeltonBase<GamePlayHandler>.Instance.hud.EnableTimer(true);
		startZ = SingeltonBase<GamePlayHandler>.Instance.playerHandler.transform.position.z;
	}

	void OnEnable()
	{
		SpawnManager.OnGameStart += OnGameStart;
		SpawnManager.OnGameStop += OnGameStop;
	}

	void OnDisable()
	{
		SpawnManager.OnGameStart -= OnGameStart;
		SpawnManager.OnGameStop -= OnGameStop;
	}

	private void OnGameStart()
	{
		isRunning = true;
	}

	private void OnGameStop()
	{
		isRunning = false;
	}

	void Update()
	{
		HUDMenuEventListner hud = SingeltonBase<GamePlayHandler>.Instance.hud;
		hud.timeText.text = hud.TimeFormat(remainingTime);
		if (!isRunning)
			return;

		float endZ = currentLevel.endLine.position.z;
		hud.UpdateEndLineDistance((SingeltonBase<GamePlayHandler>.Instance.playerHandler.transform.position.z - startZ) / (endZ - startZ));

		remainingTime -= Time.deltaTime;
		if (remainingTime <= 0)
		{
			remainingTime = 0;
			levelSpawner.GameStop();
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.LEVELOUTOFTIME);
		}
	}

	/// <summary>
	/// Time bought on the out-of-time screen: the race goes on.
	/// </summary>
	public void AddTime(float time)
	{
		remainingTime += time;
		levelSpawner.StartTheGame();
	}

	/// <summary>
	/// A crash with a rewarded video loaded: the crash screen offers the revive.
	/// </summary>
	public void Revive()
	{
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.CRASHED);
	}

	public void levelFailed()
	{
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELFAILSOUND, GameManager.GameState.GAMEOVER);
	}

	public void levelCompleted()
	{
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELSUCCESSSOUND, GameManager.GameState.LEVELCOMPLETE);
	}
}
