/// <summary>
/// The same gameplay manager under the name other scripts use; a race scene holds this one.
/// </summary>
public class RocketGameplayManager : GamePlayHandler
{
}
