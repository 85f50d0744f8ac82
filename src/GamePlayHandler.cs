/// <summary>
/// The gameplay manager of a race scene: its levels, HUD and player car.
/// </summary>
public class GamePlayHandler : SingeltonBase<GamePlayHandler>
{
	public LevelsManager levelsManagerScript;
	public HUDMenuEventListner hud;
	public CarMove playerHandler;

	/// <summary>
	/// After the revive video: the car comes back and the race goes on.
	/// </summary>
	public void Revive()
	{
		playerHandler.Revive();
		if (UserPrefs.isSound)
		{
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);
		}
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.GAMEPLAY);
	}
}
