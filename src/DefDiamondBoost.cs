[System.Serializable]
public class DefDiamondBoost : DefBase
{
	const double INSTANT_COINS_MONEY_MULTIPLIER = 200d;
	const double MIN_FOSSILS_FOR_INSTANT_BIG_BANG = 10d;
	// exposed ints
	public int defId { get; private set; }
	public int diamondCost { get; private set; }

	// exposed bools
	public bool canBeUsedOnCompletedPlanets { get; private set; }



	// exposed computeds
	public string name { get { return L.Get("DiamondBoostName_{0}", defId); } }
	public string description { get { return L.Get("DiamondBoostDesc_{0}", defId); } }



	public double rewardAmount {
		get { 
			switch(defId) {
			// Gives at least 10 fossils even when the pending maximum is lower.
			case 0: //instant fossils
				//max pending fossils or a minimum = MIN_FOSSILS_FOR_INSTANT_BIG_BANG
				return System.Math.Max(MIN_FOSSILS_FOR_INSTANT_BIG_BANG, Singleton<PlayerDataManager>.Instance.ReadStat(GameStatType.MAX_PENDING_FOSSILS));
			case 1: //instant money
				DirtLayerLogic dirtLayerLogic = Singleton<ClickGame>.Instance.dirtLayerLogic;
				// Money reward is 200 times the raw money value, rounded to a whole number.
				return System.Math.Round(INSTANT_COINS_MONEY_MULTIPLIER * dirtLayerLogic.moneyRawValueNoObsidianOrFinalLayerInAreaMultipliers);
			case 2: //critical hit  //has no reward amount as it is applied over time with timeleft
				return 0d;
			case 3: //instant heroSKill //has no reward amount - it resets the hero skills cool down
				return 0d;
			// Boost ids outside 0 to 3 are logged and give 0 or false.
			default:
				Debug.LogError("DefDiamondBoost.rewardAmount - no case to handle reward amount calculation for {0} -> {1}", defId, name);
				return 0d;
			}
		}
	}

	public bool showInList {
		get {
			switch(defId) {
			case 0: //instant fossils
				return true;
			case 1: //instant money
				return true;
			case 2: //critical hit
				return true;
			case 3: //instant heroSKill
				// Listed only while at least one hero skill is cooling down.
				return Singleton<ClickGame>.Instance.gameHud.heroSkillManager.numSkillsInCooldown > 0;
			default:
				Debug.LogError("DefDiamondBoost.showInList - no case to handle {0} -> {1}", defId, name);
				return false;
			}
		}
	}
	
	

	public string iconName { get { return "diamond_boost_icon_"+defId.ToString("00"); } }
	
	
	
	
	
	
	
	
	
	
	
	
}
