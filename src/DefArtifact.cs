/// <summary>
/// Defines an artifact whose effect grows linearly with level and whose fossil cost grows
/// geometrically. Descriptions show the total effect for the player's current artifact level, or
/// for level 1 when the artifact is shown for purchase.
/// </summary>
[System.Serializable]
public class DefArtifact : DefBase
{
	// exposed ints
	public int defId { get; private set; }
	public int playerStatTypeDefId { get; private set; }
	public double amountPerLevel { get; private set; }
	public int maxLevel { get; private set; }
	public double baseFossilCost { get; private set; }
	public double costExponentBase { get; private set; }

	// exposed bools
	public bool showIncreaseAsPercent { get; private set; }

	// exposed computeds
	public string name { get { return L.Get("ArtifactName_{0}", defId); } }
	public string description { get {
			return L.Get("PlayerStatDesc_{0}", playerStatTypeDefId).Replace("[value]", TotalEffectAtLevel(artifactData.level).ToString("0.##")); 
		}
	}
	public string descriptionForPurchase { get {
			return L.Get("PlayerStatDesc_{0}", playerStatTypeDefId).Replace("[value]", TotalEffectAtLevel(1).ToString("0.##")); 
		}
	}
	public string iconName { get { 
			return "artifact_icon_"+defId.ToString("00"); 
		}
	}
	public string iconNameLarge { get { 
			return "artifact_icon_large_"+defId.ToString("00");
		}
	}

	

	

	public double TotalEffectAtLevel(int level) {
		return amountPerLevel * level;
	}

	public double FossilCostForLevel(int level) {
		// Level 1 costs baseFossilCost, and each further level multiplies the cost by
		// costExponentBase: a base of 10 with an exponent base of 2 gives 10, 20 and 40 for levels
		// 1 to 3.
		return baseFossilCost*System.Math.Pow(costExponentBase,level-1);
	}

	
	
	

	/// <summary>
	/// A maxLevel of 10000 or more is treated as having no cap.
	/// </summary>
	public bool hasMaxLevel { get { return maxLevel < 10000; } }
	
	public DataArtifact artifactData { get { return Singleton<PlayerDataManager>.Instance.GetArtifactData(defId); } }












}
