[System.Serializable]
public class DefAdReward : DefBase
{
	// exposed ints
	public int defId { get; private set; }
	public int playerStatTypeDefId { get; private set; }
	/// <summary>
	/// Formatted with "0.##" into [value], so 0.125 shows as "0.13".
	/// </summary>
	public double amount { get; private set; }
	/// <summary>
	/// Rewarded ads watched to earn the reward; skipping costs diamondCostPerAd for each ad still missing.
	/// </summary>
	public int numAdsRequired { get; private set; }
	public int diamondCostPerAd { get; private set; }

	// exposed bools
	public bool startsUnlocked { get; private set; }
	
	// exposed computeds
	public string description { get { return L.Get("PlayerStatDesc_{0}", playerStatTypeDefId).Replace("[value]", amount.ToString("0.##")); } }
	public string iconNameLocked { get { return "ad_reward_icon_locked"; } }
	public string iconNameAvailableToClaim { get { return "ad_reward_icon_earned"; } }
	
	
	
	public DataAdReward adRewardData { get { return Singleton<PlayerDataManager>.Instance.GetAdRewardData(defId); } }

}
