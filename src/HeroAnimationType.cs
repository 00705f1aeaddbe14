/// <summary>
/// Spine animation name strings for the hero's dig, idle and sleep states.
/// </summary>
public class HeroAnimationType
{
	public const string Dig = "dig";
	public const string Idle = "idle";
	public const string Sleep = "sleep";
}
