using UnityEngine;

/// <summary>
/// The player's damage model: player stats summed over what the player owns, the fossil bonus, the
/// digger and hero damage multipliers, DPS and the click damage.
/// </summary>
public class Player
{
	public delegate void DpsModified();
	public delegate void DiggerDamageMultiplierModified();
	public delegate void HeroDamageMultiplierModified();

	public static event DpsModified OnDpsModified;
	public static event DiggerDamageMultiplierModified OnDiggerDamageMultiplierModified;
	public static event HeroDamageMultiplierModified OnHeroDamageMultiplierModified;

	const double BASE_FOSSIL_DAMAGE_BONUS_PERCENT = 10;
	const double CRITICAL_HIT_MULTIPLIER = 10;

	private double mDps;
	private double mTotalDiggerDamageMultiplier = 1;
	private double mTotalHeroDamageMultiplier = 1;
	private float mCriticalHitsEndTime;

	public Player()
	{
		RecalculateDps();
	}

	//-- stats

	/// <summary>
	/// Sums the effects of the given stat type over owned artifacts, built building levels, bought
	/// digger upgrades, bought stat mods (the starter pack too), claimed ad rewards and achievement levels.
	/// </summary>
	public double ReadStat(PlayerStatType statType)
	{
		DefDataManager defs = Singleton<DefDataManager>.Instance;
		int statId = (int)statType;
		double total = 0;
		// Hero skills count while in use.
		HeroSkillManager heroSkillManager = Singleton<ClickGame>.Instance.gameHud.heroSkillManager;
		foreach (DefHeroSkill def in defs.GetHeroSkillDefs()) {
			if (def.playerStatTypeDefId == statId && heroSkillManager.SkillIsInUse(def.defId)) {
				total += def.TotalEffectAtLevel(def.heroSkillData.level);
			}
		}
		foreach (DefArtifact def in defs.GetArtifactDefs()) {
			if (def.playerStatTypeDefId == statId && def.artifactData.unlocked) {
				total += def.TotalEffectAtLevel(def.artifactData.level);
			}
		}
		foreach (DefBuilding def in defs.GetBuildingDefs()) {
			if (def.playerStatTypeDefId == statId) {
				total += def.GetBuildingLevelInfo(def.buildingData.level).totalEffectIncludingThisLevel;
			}
		}
		foreach (DefDiggerUpgrade def in defs.GetDiggerUpgradeDefs()) {
			if (def.playerStatTypeDefId == statId && def.diggerUpgradeData.isPurchased) {
				total += def.effectAmount;
			}
		}
		foreach (DefCashStoreItem def in defs.GetCashStoreItemDefs()) {
			if (!def.isDiamondPack && def.playerStatTypeDefId == statId && def.cashStoreItemData.numPurchased > 0) {
				total += def.effectAmount;
			}
		}
		foreach (DefAdReward def in defs.GetAdRewardDefs()) {
			if (def.playerStatTypeDefId == statId && def.adRewardData.claimed) {
				total += def.amount;
			}
		}
		foreach (DefAchievement def in defs.GetAchievementDefs()) {
			if (def.playerStatTypeDefId == statId) {
				total += def.GetTotalRewardValueAtLevel(def.achievementData.level);
			}
		}
		return total;
	}

	public double totalFossilDamageBonusPercent {
		get { return BASE_FOSSIL_DAMAGE_BONUS_PERCENT + ReadStat(PlayerStatType.FossilDamageBonusPercent); }
	}

	/// <summary>
	/// 1 plus the held fossils times the bonus percent a fossil.
	/// </summary>
	private double fossilDamageMultiplier {
		get { return 1 + Singleton<PlayerDataManager>.Instance.curFossils * (totalFossilDamageBonusPercent / 100.0); }
	}

	public double obsidianLayerHpReduction {
		get { return 1 - ReadStat(PlayerStatType.ObsidianLayerHpReductionPercent) / 100.0; }
	}

	public double obsidianFossilsMultiplier {
		get { return 1 + ReadStat(PlayerStatType.ObsidianFossilsPercent) / 100.0; }
	}

	public double layerMoneyMultiplier {
		get { return (1 + ReadStat(PlayerStatType.LayerMoneyPercent) / 100.0) * AdOfferMultiplier(PlayerStatType.LayerMoneyPercent); }
	}

	/// <summary>
	/// Product of the amounts of the running ad offers on the stat (1 when none).
	/// </summary>
	private double AdOfferMultiplier(PlayerStatType statType)
	{
		double multiplier = 1;
		foreach (DefAdOffer def in Singleton<DefDataManager>.Instance.GetAdOfferDefs()) {
			if (def.playerStatTypeDefId == (int)statType && def.adOfferData.isRunning) {
				multiplier *= def.amount;
			}
		}
		return multiplier;
	}

	//-- damage

	public double dps { get { return mDps; } }
	public double totalDiggerDamageMultiplier { get { return mTotalDiggerDamageMultiplier; } }
	public double totalHeroDamageMultiplier { get { return mTotalHeroDamageMultiplier; } }

	/// <summary>
	/// Product of the effects of the digger's bought DiggerDpsMultiplier upgrades (1 when none).
	/// </summary>
	public double DpsMultiplierForDigger(int diggerDefId)
	{
		double multiplier = 1;
		foreach (DefDiggerUpgrade def in Singleton<DefDataManager>.Instance.GetDiggerDef(diggerDefId).diggerUpgradeDefs) {
			if (def.playerStatTypeDefId == (int)PlayerStatType.DiggerDpsMultiplier && def.diggerUpgradeData.isPurchased) {
				multiplier *= def.effectAmount;
			}
		}
		return multiplier;
	}

	/// <summary>
	/// Recomputes the multipliers and DPS, raising each event whose value changed.
	/// </summary>
	public void RecalculateDps()
	{
		double fossilMultiplier = fossilDamageMultiplier;
		double diggerMultiplier = (1 + ReadStat(PlayerStatType.AllDiggersDpsPercent) / 100.0) * fossilMultiplier;
		double heroMultiplier = (1 + ReadStat(PlayerStatType.HeroDamagePercent) / 100.0) * fossilMultiplier;
		diggerMultiplier *= AdOfferMultiplier(PlayerStatType.AllDiggersDpsPercent);
		heroMultiplier *= AdOfferMultiplier(PlayerStatType.HeroDamagePercent);

		double newDps = 0;
		foreach (DefDigger def in Singleton<DefDataManager>.Instance.GetDiggerDefs()) {
			int level = def.diggerData.level;
			if (level > 0) {
				newDps += def.totalDpsAtLevel(level) * DpsMultiplierForDigger(def.defId) * diggerMultiplier;
			}
		}

		bool diggerMultiplierChanged = diggerMultiplier != mTotalDiggerDamageMultiplier;
		bool heroMultiplierChanged = heroMultiplier != mTotalHeroDamageMultiplier;
		bool dpsChanged = newDps != mDps;
		mTotalDiggerDamageMultiplier = diggerMultiplier;
		mTotalHeroDamageMultiplier = heroMultiplier;
		mDps = newDps;

		if (diggerMultiplierChanged && OnDiggerDamageMultiplierModified != null) {
			OnDiggerDamageMultiplierModified();
		}
		if (heroMultiplierChanged && OnHeroDamageMultiplierModified != null) {
			OnHeroDamageMultiplierModified();
		}
		if (dpsChanged && OnDpsModified != null) {
			OnDpsModified();
		}
	}

	//-- taps

	public bool criticalHitsActive { get { return Time.time < mCriticalHitsEndTime; } }

	public void ActivateCriticalHits(float seconds)
	{
		mCriticalHitsEndTime = Time.time + seconds;
	}

	/// <summary>
	/// The heroes' click damage times the hero damage multiplier, critical while the boost lasts.
	/// </summary>
	public double ClickDamage()
	{
		double damage = 0;
		foreach (DefHero def in Singleton<DefDataManager>.Instance.GetHeroDefs()) {
			damage += def.totalClickDamageAtLevel(def.heroData.level);
		}
		damage *= mTotalHeroDamageMultiplier;
		if (criticalHitsActive) {
			damage *= CRITICAL_HIT_MULTIPLIER;
		}
		return damage;
	}
}
