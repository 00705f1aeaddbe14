/// <summary>
/// Defines a hero's click damage and purchase cost as functions of level, either linearly or
/// through exponential growth.
/// </summary>
[System.Serializable]
public class DefHero : DefBase
{
	// exposed numbers
	public int defId { get; private set; }
	public double baseCost { get; private set; }
	public double costMultiplier { get; private set; }
	public double baseDamage { get; private set; }
	public double damageMultiplier { get; private set; }
	public double damagePerLevel { get; private set; }
	
	// exposed bools
	public bool startsUnlocked { get; private set; }

	// exposed ints
	public int startLevel  { get; private set; }
	
	
	
	
	
	




	// exposed computeds
	public string name { get { return L.Get("HeroName_{0}", defId); } }
	public string description { get { return L.Get("HeroDesc_{0}", defId); } }
	
	
	public string iconName { get { return "hero_icon_"+defId.ToString("00"); } }
	
	
	
	
	
	

	/// <summary>
	/// The non-linear mode sums a geometric series, baseDamage × (m^level - 1) / (m - 1). With a
	/// base of 10 and m of 2, level 3 gives 10 + 20 + 40 = 70. The damage multiplier must not be
	/// exactly 1.
	/// </summary>
	public double totalClickDamageAtLevel(int level, bool roundDamage = true) {
		if (Constants.USE_LINEAR_DAMAGE_CALCULATIONS) {
			return level * damagePerLevel;
		}
		double totalDamage = baseDamage * ((System.Math.Pow(damageMultiplier, level) - 1) / (damageMultiplier - 1));
		if (roundDamage) return System.Math.Round(totalDamage);
		return totalDamage;
	}
	
	public double costForLevel(int level) {
		// Up to level 7, the cost grows by a fixed factor of 1.4 per level. After that,
		// costMultiplier takes over from the level 7 cost of baseCost × 1.4^6, so level 8 costs
		// baseCost × 1.4^6 × costMultiplier.
		if (level <= 7) {
			return System.Math.Round(baseCost * System.Math.Pow(1.4, level-1));
		}
		return System.Math.Round(baseCost * ((System.Math.Pow(1.4, 6)) * System.Math.Pow(costMultiplier, level-7)));
	}
	
	public DataHero heroData { get { return Singleton<PlayerDataManager>.Instance.GetHeroData(defId); } }

}
