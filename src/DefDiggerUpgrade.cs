/// <summary>
/// Defines an upgrade tied to one digger; it unlocks at a given digger level and changes a player
/// stat by effectAmount. Its cost is derived from the owning digger's level cost rather than
/// stored.
/// </summary>
[System.Serializable]
public class DefDiggerUpgrade : DefBase
{
	// exposed numbers
	public int defId { get; private set; }
	public int diggerDefId { get; private set; }
	public int playerStatTypeDefId { get; private set; }
	public double effectAmount { get; private set; }
	public double diggerLevelUpCostMultiplier { get; private set; }
	public int unlockLevel { get; private set; }
	
	
	
	
	
	
	



	// exposed computeds
	public string name { get { return L.Get("DiggerUpgrade_{0}", defId); } }
	public string description { get { return L.Get("PlayerStatDesc_{0}", playerStatTypeDefId).Replace("[value]", effectAmount.ToString("0.##")); } }

	
	public string iconName { get { return string.Format("digger_upgrade_icon_{0}", playerStatTypeDefId.ToString("00")); } }

	/// <summary>
	/// Takes the digger's cost at unlockLevel and scales it by diggerLevelUpCostMultiplier: a
	/// digger cost of 1000 at that level with a multiplier of 5 gives 5000.
	/// </summary>
	public double cost { get { 
			DefDigger defDigger = Singleton<DefDataManager>.Instance.GetDiggerDef(diggerDefId);
			double baseCost = defDigger.costForLevel(unlockLevel);
			return baseCost * diggerLevelUpCostMultiplier;
		}
	}
	
	
	

	
	
	
	
	
	
	
	
	
	public DataDiggerUpgrade diggerUpgradeData { get { return Singleton<PlayerDataManager>.Instance.GetDiggerUpgradeData(defId); } }

}
