/*
 * Builds a per-level table for a building from four parallel comma-separated strings: effect,
 * diamond cost, diamond skip cost and hours. CacheValues parses each string into its own list and
 * only then combines them, index by index, into BuildingLevelInfo entries placed after a zero
 * placeholder. As a result, a table index equals the building level, starting at 1. Each entry
 * also carries the running total of effects up to its level, which the descriptions display. Every
 * level accessor reads this table, so CacheValues must run first.
 */
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// One row of a building's level table; the constructor's skipCostDiamonds argument is stored as
/// maxSkipCostDiamonds.
/// </summary>
public class BuildingLevelInfo {
	public double effectThisLevelOnly;
	public int costDiamonds;
	public int maxSkipCostDiamonds;
	public float hours;
	/// <summary>
	/// The sum of effectThisLevelOnly over levels 1 through this one.
	/// </summary>
	public double totalEffectIncludingThisLevel;

	public BuildingLevelInfo(double effectThisLevelOnly, int costDiamonds, int skipCostDiamonds, float hours, double totalEffectIncludingThisLevel) {
		this.effectThisLevelOnly = effectThisLevelOnly;
		this.costDiamonds = costDiamonds;
		this.maxSkipCostDiamonds = skipCostDiamonds;
		this.hours = hours;
		this.totalEffectIncludingThisLevel = totalEffectIncludingThisLevel;
	}
}


[System.Serializable]
public class DefBuilding : DefBase
{
	[System.NonSerialized]
	private List<BuildingLevelInfo> mBuildingLevelInfo;
	[System.NonSerialized]
	private List<double> mEffectValues;
	[System.NonSerialized]
	private List<int> mDiamondCostValues;
	[System.NonSerialized]
	private List<int> mDiamondSkipCostValues;
	[System.NonSerialized]
	private List<float> mHourValues;

	// exposed ints
	public int defId { get; private set; } // definition id - should match row id in datasheet
	// exposed numbers

	public int playerStatTypeDefId { get; private set; }

	// exposed strings

	public string effectValues { get; private set; }
	public string diamondCostValues { get; private set; }
	public string diamondSkipCostValues { get; private set; }
	public string hoursValues { get; private set; }
	/// <summary>
	/// The four lists are filled before CacheBuildingLevelInfo reads them at the same index. The
	/// effect list sets the number of levels, so the cost, skip and hours lists need at least as
	/// many entries as the effect list.
	/// </summary>
	public override void CacheValues()
	{
		CacheEffectValues();
		CacheDiamondCostValues();
		CacheDiamondSkipCostValues();
		CacheHourValues();
		CacheBuildingLevelInfo();
	}

	private void CacheBuildingLevelInfo()
	{
		mBuildingLevelInfo = new List<BuildingLevelInfo>();
		// Level 0 is a placeholder of zeros, so that a building level maps straight to its index
		// in the table.
		mBuildingLevelInfo.Add(new BuildingLevelInfo (0d, 0, 0, 0f, 0d));//so the item in the list will exist at 0 index
		double total = 0;
		for(int i = 0; i < mEffectValues.Count; i++) {
			// With effects 5 and 10, the table becomes: level 0 with a total of 0, level 1 with
			// effect 5 and total 5, and level 2 with effect 10 and total 15.
			total = total + mEffectValues[i];
			mBuildingLevelInfo.Add(new BuildingLevelInfo(mEffectValues[i], mDiamondCostValues[i], mDiamondSkipCostValues[i], mHourValues[i], total));
		}
	}

	public BuildingLevelInfo GetBuildingLevelInfo(int level)
	{
		// No range check is made here: level must be between 0 and maxLevel.
		return mBuildingLevelInfo[level];
	}

	private void CacheEffectValues()
	{
		mEffectValues = new List<double>();
		// Uses the same size-based parser choice as the other value strings: '.' pieces go through
		// float, values above int.MaxValue stay double, and other values go through int.
		string cleanString = System.Text.RegularExpressions.Regex.Replace(effectValues, @"[^\d\$,\$.]", " ");//remove anything that isn't a number or a decimal or a comma
		string[] valuesAsString = cleanString.Split(',');
		double parsedDouble = 0;
		for (int i = 0; i < valuesAsString.Length; i++) {
			string stringToParse = valuesAsString[i];
			if (double.Parse(stringToParse, CultureInfo.InvariantCulture) > float.MaxValue) {
				parsedDouble = double.Parse(stringToParse, CultureInfo.InvariantCulture);
			}
			else if (stringToParse.Contains(".")) {
				parsedDouble = float.Parse(stringToParse, CultureInfo.InvariantCulture);
			}
			else if (double.Parse(stringToParse, CultureInfo.InvariantCulture) > int.MaxValue) {//the value are in billions and more
				parsedDouble = double.Parse(stringToParse, CultureInfo.InvariantCulture);
			}
			else {
				parsedDouble = int.Parse(stringToParse, CultureInfo.InvariantCulture);  
			}   

			mEffectValues.Add(parsedDouble);
		}
	}

	private void CacheDiamondCostValues()
	{
		mDiamondCostValues = new List<int>();
		string cleanString = System.Text.RegularExpressions.Regex.Replace(diamondCostValues, @"[^\d\$,\$.]", " ");//remove anything that isn't a number or a decimal or a comma
		string[] valuesAsString = cleanString.Split(',');
		int parsedInt = 0;
		for (int i = 0; i < valuesAsString.Length; i++) {
			string stringToParse = valuesAsString[i];
			// Each piece must be a whole number within int range; a piece containing '.' makes
			// int.Parse throw.
			parsedInt = int.Parse(stringToParse, CultureInfo.InvariantCulture);  

			mDiamondCostValues.Add(parsedInt);
		}
	}

	private void CacheDiamondSkipCostValues()
	{
		mDiamondSkipCostValues = new List<int>();
		string cleanString = System.Text.RegularExpressions.Regex.Replace(diamondSkipCostValues, @"[^\d\$,\$.]", " ");//remove anything that isn't a number or a decimal or a comma
		string[] valuesAsString = cleanString.Split(',');
		int parsedInt = 0;
		for (int i = 0; i < valuesAsString.Length; i++) {
			string stringToParse = valuesAsString[i];
			parsedInt = int.Parse(stringToParse, CultureInfo.InvariantCulture);  
			
			mDiamondSkipCostValues.Add(parsedInt);
		}
	}

	private void CacheHourValues()
	{
		mHourValues = new List<float>();
		string cleanString = System.Text.RegularExpressions.Regex.Replace(hoursValues, @"[^\d\$,\$.]", " ");//remove anything that isn't a number or a decimal or a comma
		string[] valuesAsString = cleanString.Split(',');
		float parsedFloat = 0;
		for (int i = 0; i < valuesAsString.Length; i++) {
			string stringToParse = valuesAsString[i];
			// Hours may be fractional, for example 0.5 for thirty minutes.
			parsedFloat = float.Parse(stringToParse, CultureInfo.InvariantCulture);  
			
			mHourValues.Add(parsedFloat);
		}
	}

	public int maxLevel { 
		get {
			return mBuildingLevelInfo.Count - 1;//because level 0 was added to the beginning
		}
	}

	public string name { 
		get {
			return L.Get("BuildingName_{0}", defId);
		}
	}

	/// <summary>
	/// Uses the building-specific text key; GetEffectDescriptionFromNormalPlayerStat below uses the
	/// general player-stat key with the same running total.
	/// </summary>
	public string GetDescription(int level) {
		return L.Get("PlayerStatDescBuilding_{0}", playerStatTypeDefId).Replace("[value]", GetBuildingLevelInfo(level).totalEffectIncludingThisLevel.ToString("0.##"));
	}

	public string GetEffectDescriptionFromNormalPlayerStat(int level) {
		return L.Get("PlayerStatDesc_{0}", playerStatTypeDefId).Replace("[value]", GetBuildingLevelInfo(level).totalEffectIncludingThisLevel.ToString("0.##"));
	}

	public string maxLevelDescription {
		get {
			return GetDescription(maxLevel);
		}
	}
	
	public string iconName { 
		get { 
			return "building_icon_"+defId.ToString("00"); 
		} 
	}

	public int CostDiamondsForLevel(int level) {
		return GetBuildingLevelInfo(level).costDiamonds;
	}

	public double EffectForLevel(int level) {
		return GetBuildingLevelInfo(level).effectThisLevelOnly;
	}

	public float HoursForLevel(int level) {
		return GetBuildingLevelInfo(level).hours;
	}

	public float SecondsForLevel(int level) {
		// Converts hours to seconds, so 1.5 hours gives 5400.
		return GetBuildingLevelInfo(level).hours * 60f * 60f;
	}

	public int MaxSkipCostDiamondsForLevel(int level) {
		return GetBuildingLevelInfo(level).maxSkipCostDiamonds;
	}

	/// <summary>
	/// Fetched from the player data manager on every access.
	/// </summary>
	public DataBuilding buildingData { get { return Singleton<PlayerDataManager>.Instance.GetBuildingData(defId); } }
}
