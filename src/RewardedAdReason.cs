/// <summary>
/// Why a rewarded ad was watched (logged by name).
/// </summary>
public enum RewardedAdReason
{
	ArtifactsReroll,
	DoubleAwayCoins,
	ReduceResearchWaitTime
}
