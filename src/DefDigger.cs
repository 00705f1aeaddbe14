using System.Collections.Generic;

[System.Serializable]
public class DefDigger : DefBase
{
	[System.NonSerialized]
	private Dictionary<int, DefDiggerUpgrade> mDiggerUpgradeDefsByUnlockLevel;
	[System.NonSerialized]
	private List<DefDiggerUpgrade> mDiggerUpgradeDefs;

	// exposed numbers
	public int defId { get; private set; }
	public double baseDps { get; private set; }
	public double baseCost { get; private set; }
	public double dpsMultiplier { get; private set; }
	public double costMultiplier { get; private set; }

	// exposed bools
	public bool startsUnlocked { get; private set; }


	public override void CacheValues()
	{
		CacheDiggerUpgradeDefs();
	}

	/// <summary>
	/// Rebuilds from all upgrade definitions, so the upgrade definitions must be loaded first; two
	/// upgrades for one digger with the same unlock level make Dictionary.Add throw.
	/// </summary>
	private void CacheDiggerUpgradeDefs()
	{
		mDiggerUpgradeDefsByUnlockLevel = new Dictionary<int, DefDiggerUpgrade>();
		mDiggerUpgradeDefs = new List<DefDiggerUpgrade>();
		foreach (DefDiggerUpgrade defDiggerUpgrade in Singleton<DefDataManager>.Instance.GetDiggerUpgradeDefs()) {
			if (defDiggerUpgrade.diggerDefId == defId) {
				mDiggerUpgradeDefsByUnlockLevel.Add(defDiggerUpgrade.unlockLevel, defDiggerUpgrade);
				mDiggerUpgradeDefs.Add(defDiggerUpgrade);
			}
		}
	}

	public List<DefDiggerUpgrade> diggerUpgradeDefs {
		get {
			return mDiggerUpgradeDefs;
		}
	}

	
	


	// exposed computeds
	public string name { get { return L.Get("DiggerName_{0}", defId); } }
	public string description { get { return L.Get("DiggerDesc_{0}", defId); } }
	
	public string iconName { get { return "digger_icon_"+defId.ToString("00"); } }
	
	
	
	
	
	

	
	public double totalDpsAtLevel(int level) {
		if (Constants.USE_LINEAR_DAMAGE_CALCULATIONS) {
			return baseDps * level;
		}
		// Geometric sum of per-level DPS, e.g. base 1, multiplier 2, level 3 gives 7; a multiplier
		// of exactly 1 divides by zero.
		return baseDps * ((System.Math.Pow(dpsMultiplier,level) - 1) / (dpsMultiplier - 1));
	}
	
	public double costForLevel(int level) {
		// Level 1 costs baseCost; each further level multiplies it by costMultiplier, rounded.
		return System.Math.Round(baseCost * System.Math.Pow(costMultiplier, (level-1)));
	}
	
	public bool UpgradeUnlockedAtLevel(int diggerLevel) {
		return mDiggerUpgradeDefsByUnlockLevel.ContainsKey(diggerLevel);
	}
	
	public DefDiggerUpgrade DiggerUpgradeDefUnlockedAtLevel(int diggerLevel) {
		// Throws for levels with no upgrade; check UpgradeUnlockedAtLevel first.
		return mDiggerUpgradeDefsByUnlockLevel[diggerLevel];
	}

	/// <summary>
	/// Number of unlocked DiggerUpgrades, up to the number of DiggerUpgrades that can be unlocked (the Digger's max level after unlocking all upgrades).
	/// </summary>
	/// <value>The num unlocked digger upgrades.</value>
	public int numUnlockedDiggerUpgrades {
		get {
			int numUnlocked = 0;
			for(int i = 0; i < mDiggerUpgradeDefs.Count; i++) {
				if (mDiggerUpgradeDefs[i].diggerUpgradeData.isUnlocked) {
					numUnlocked += 1;
				}
			}
			return numUnlocked;
		}
	}

	/// <summary>
	/// True when the number of DiggerUpgrades in mDiggerUpgradeDefs is less than or equal to the number unlocked.
	/// </summary>
	/// <value><c>true</c> if all upgrades unlocked; otherwise, <c>false</c>.</value>
	public bool allUpgradesUnlocked {
		get {
			// True when there are no upgrades at all.
			return numUnlockedDiggerUpgrades >= mDiggerUpgradeDefs.Count;
		}
	}

	public DataDigger diggerData { get { return Singleton<PlayerDataManager>.Instance.GetDiggerData(defId); } }
}
