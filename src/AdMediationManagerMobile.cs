using System;
using System.Collections.Generic;

/// <summary>
/// Ad mediation over the ad network; a watched video counts, shows the ad reward rows and is
/// announced before the caller hears of it.
/// </summary>
public class AdMediationManagerMobile : AdMediationManagerBase
{
	public delegate void RewardedVideoWatched();
	public static event RewardedVideoWatched OnRewardedVideoWatched;

	public override bool isAdAvailable
	{
		get
		{
			return AdNetwork.isRewardedVideoReady;
		}
	}

	public override void PlayIncentivizedVideo(Action<bool> onComplete)
	{
		if (Constants.LOG_ANALYTICS) { Singleton<AnalyticsManager>.Instance.LogRewardedAdBegin(RewardedAdType.RewardedVideo); }

		AdNetwork.ShowRewardedVideo((bool watched) => {
			if (watched)
			{
				HandleVideoWatched();
			}

			onComplete(watched);
		});
	}

	//--INTERNAL METHODS--
	private void HandleVideoWatched()
	{
		PlayerDataManager.Instance.ModifyStat(GameStatType.ADS_WATCHED, 1);
		CountAdForCurrentAdReward();

		PlayerDataManager.Instance.SetFlag(FlagType.SHOW_AD_REWARD_LIST_ITEMS);

		if (OnRewardedVideoWatched != null)
		{
			OnRewardedVideoWatched();
		}
	}

	/// <summary>
	/// The watched ad goes to the first unlocked, unclaimed reward that still needs ads.
	/// </summary>
	private void CountAdForCurrentAdReward()
	{
		List<DefAdReward> adRewardDefs = DefDataManager.Instance.GetAdRewardDefs();
		for (int i = 0; i < adRewardDefs.Count; i++)
		{
			DataAdReward adRewardData = adRewardDefs[i].adRewardData;
			if (adRewardData.availableToClaim && !adRewardData.claimed && adRewardData.numAdsWatched < adRewardDefs[i].numAdsRequired)
			{
				adRewardData.numAdsWatched++;
				return;
			}
		}
	}
}
