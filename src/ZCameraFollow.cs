/// <summary>
/// The online race's camera: it follows the car spawned for this player.
/// </summary>
public class ZCameraFollow : CameraHandler
{
}
