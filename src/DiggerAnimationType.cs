/// <summary>
/// Spine animation name string for the digger's idle state.
/// </summary>
public class DiggerAnimationType
{
	public const string Idle = "idle";
}
