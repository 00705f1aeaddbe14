/// <summary>
/// Kind of rewarded ad (logged by name).
/// </summary>
public enum RewardedAdType
{
	RewardedVideo
}
