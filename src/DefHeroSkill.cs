[System.Serializable]
public class DefHeroSkill : DefBase
{
	// exposed ints
	public int defId { get; private set; }
	public int heroDefId { get; private set; }
	public int heroLevelUnlockedAt { get; private set; }
	public int startLevel { get; private set; }
	public int maxLevel { get; private set; }
	public int playerStatTypeDefId { get; private set; }
	public int durationSeconds { get; private set; }
	public int cooldownSeconds { get; private set; }

	// exposed numbers
	public double effectIncreasePerLevel { get; private set; }
	public double baseCost { get; private set; }
	public double costMultiplier { get; private set; }

	// exposed computeds
	public string name { get { return L.Get("HeroSkillName_{0}", defId); } }
	/// <summary>
	/// The effect at the skill's level (its start level before it is bought) put into [value].
	/// </summary>
	public string description { get {
			int level = System.Math.Max(startLevel, heroSkillData.level);
			return L.Get("HeroSkillDesc_{0}", defId).Replace("[value]", TotalEffectAtLevel(level).ToString("0.##"));
		}
	}
	public string iconName { get { return "hero_skill_icon_" + defId.ToString("00"); } }

	public double TotalEffectAtLevel(int level) {
		return effectIncreasePerLevel * level;
	}

	/// <summary>
	/// Buying the skill (its start level) costs baseCost; each further level multiplies it by costMultiplier.
	/// </summary>
	public double costForLevel(int level) {
		return System.Math.Round(baseCost * System.Math.Pow(costMultiplier, level - startLevel));
	}

	public DataHeroSkill heroSkillData { get { return Singleton<PlayerDataManager>.Instance.GetHeroSkillData(defId); } }
}
