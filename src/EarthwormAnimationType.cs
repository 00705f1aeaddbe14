/// <summary>
/// Spine animation name strings for the earthworm's appear, disappear and idle states.
/// </summary>
public class EarthwormAnimationType
{
	public const string Appear = "appear";
	public const string Disappear = "disappear";
	public const string Idle = "idle";
}
