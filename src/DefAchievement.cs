/*
 * Holds one achievement definition whose per-level required amounts and reward amounts arrive as
 * comma-separated strings. CacheValues parses both strings into lists of doubles, indexed by
 * zero-based level, and sets the max level from the required list. It must therefore run after
 * those strings are set and before any level lookup. Descriptions take localized text by stat type
 * and fill in the required amount. The player's current level comes from the player data manager's
 * achievement record for this defId.
 */
using System.Collections.Generic;
using System.Globalization;

[System.Serializable]
public class DefAchievement : DefBase
{
	/// <summary>
	/// Not serialized and rebuilt by CacheValues; index i holds the required amount for zero-based
	/// level i.
	/// </summary>
	[System.NonSerialized]
	private List<double> mRequiredValues;
	[System.NonSerialized]
	private List<double> mRewardValues;

	/// <summary>
	/// The number of required values, which is the number of levels; valid level indexes run from 0
	/// to mMaxLevel - 1.
	/// </summary>
	[System.NonSerialized]
	private int mMaxLevel;

	// exposed integers
	public int defId { get; private set; }
	public int gameStatTypeDefId { get; private set; }
	public string reqValues { get; private set; }
	/// <summary>
	/// One-based: requiredValueForGameCenter reads index levelForGameCenter - 1, so a value of 1
	/// selects the first level.
	/// </summary>
	public int levelForGameCenter { get; private set; }
	public string rewardValues { get; private set; }
	public int playerStatTypeDefId { get; private set; }
	public int achievementPoints { get; private set; }

	// exposed strings
	public string internalGameCenterId { get; private set; }
	public string internalGooglePlayId { get; private set; }

	// exposed bools
	public bool internalInGameCenter { get; private set; }
	public bool internalInGooglePlay { get; private set; }
	public bool internalInSteam { get; private set; }

	public override void CacheValues()
	{
		CacheRequiredValues();
		CacheRewardValues();
		// A mismatch is only logged and caching carries on; maxLevel still follows the length of
		// the required list.
		if (mRequiredValues.Count != mRewardValues.Count) {
			Debug.LogError("DefAchievement for achievement {0} has {1} required values/levels and {2} reward values -> the values must match!",defId, mRequiredValues.Count, mRewardValues.Count);
		}
		mMaxLevel = mRequiredValues.Count;
	}

	private void CacheRequiredValues()
	{
		mRequiredValues = new List<double>();
		// Every character other than a digit, '$', ',' or '.' becomes a space, so "[10, 250]"
		// turns into " 10, 250 ", and the parse calls below accept the spaces left at each end of
		// a piece. A null string throws here, and an empty string yields one empty piece, which
		// fails to parse.
		string cleanString = System.Text.RegularExpressions.Regex.Replace(reqValues, @"[^\d\$,\$.]", " ");//remove anything that isn't a number or a decimal or a comma
		string[] valuesAsString = cleanString.Split(',');
		double parsedDouble = 0;
		for (int i = 0; i < valuesAsString.Length; i++) {
			string stringToParse = valuesAsString[i];
			// The parser is chosen by size and form. Values above float.MaxValue or int.MaxValue
			// stay double. A piece with '.' goes through float, so 2.5 is kept with float
			// precision. Anything else goes through int: "3000000000" exceeds 2147483647 and stays
			// a double, while "100" becomes int 100.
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

			mRequiredValues.Add(parsedDouble);
		}
	}

	/// <summary>
	/// Applies the same cleanup and the same size-based parser choice as CacheRequiredValues, here
	/// to rewardValues.
	/// </summary>
	private void CacheRewardValues()
	{
		mRewardValues = new List<double>();
		string cleanString = System.Text.RegularExpressions.Regex.Replace(rewardValues, @"[^\d\$,\$.]", " ");//remove anything that isn't a number or a decimal or a comma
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

			mRewardValues.Add(parsedDouble);
		}
	}

	public string name { 
		get {
			return L.Get("AchievementName_{0}", defId);
		}
	}

	public string gamecenterDescription 
	{
		get {
			string retVal = string.Empty;
			// The singular text key is used only when the amount is exactly 1, otherwise the
			// plural key; "[value]" in either is then replaced with the formatted amount.
			if (requiredValueForGameCenter == 1) {
				retVal = L.Get(string.Format("QuestTypeDescSingle_{0}", gameStatTypeDefId));
			}
			else {
				retVal = L.Get(string.Format("QuestTypeDesc_{0}", gameStatTypeDefId));
			}
			retVal = retVal.Replace("[value]", requiredValueForGameCenter.SpecialFormat());
			
			return retVal;
		}
	}

	public string description { 
		get {
			// Uses the player's saved level as the list index, so CacheValues must have run and
			// that level must be below maxLevel.
			return GetDescription(achievementData.level);
		}
	}

	public string GetDescription(int level) 
	{
		double requiredValue = GetRequiredValue(level);
		string retVal = string.Empty;
		if (requiredValue == 1) {
			retVal = L.Get(string.Format("QuestTypeDescSingle_{0}", gameStatTypeDefId));
		}
		else {
			retVal = L.Get(string.Format("QuestTypeDesc_{0}", gameStatTypeDefId));
		}
		retVal = retVal.Replace("[value]", requiredValue.SpecialFormat());
		
		return retVal;
	}

	public string iconName { 
		get {
			// The "00" format pads to two digits: defId 7 gives "achievement_icon_07", while 123
			// stays "123".
			return "achievement_icon_" + defId.ToString("00");
		}
	}

	public double GetRequiredValue(int level) {
		// Valid indexes run from 0 to maxLevel - 1; an out-of-range level is logged, and the list
		// lookup below still runs.
		if (level < 0 || level >= maxLevel) {
			Debug.LogError("DefAchievement.GetRequiredValue for level {0} but the maxLevel is {1}, valid values are [{2}, {1}]", level, maxLevel, 0);
		}
		return mRequiredValues[level];
	}

	public double requiredValue {
		get {
			// Indexes by the player's current level directly, without the range logging that
			// GetRequiredValue does.
			return mRequiredValues[achievementData.level];
		}
	}

	public double requiredValueForGameCenter {
		get {
			return mRequiredValues[levelForGameCenter-1];
		}
	}
	
	public double GetRewardValue(int level) {
		if (level >= maxLevel) {
			Debug.LogError("DefAchievement.GetRewardValue for level {0} but the maxLevel is {1}", level, maxLevel);
		}
		return mRewardValues[level];
	}

	/// <summary>
	/// Sums the rewards for levels 0 through level - 1: level 0 gives 0, and level 2 gives
	/// mRewardValues[0] + mRewardValues[1].
	/// </summary>
	public double GetTotalRewardValueAtLevel(int level) {
		double total = 0;
		for(int i = 0; i < level; i++) {
			total += mRewardValues[i];
		}
		return total;
	}

	public int maxLevel { 
		get { 
			return mMaxLevel;
		}
	}
	
	public bool trackedInGameCenter { 
		get { 
			return internalInGooglePlay;
		}
	}
	public string gameCenterId { 
		get { 
			return internalGooglePlayId;
		}
	}
	public DataAchievement achievementData { 
		// Fetched from the player data manager on every access, so it reflects the current player
		// record.
		get { return Singleton<PlayerDataManager>.Instance.GetAchievementData(defId); }
	}
}
