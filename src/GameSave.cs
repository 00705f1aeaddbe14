/*
 * Holds everything one save keeps: per-definition progress lists, enum-indexed flags, tutorials
 * and stats, currencies, UTC times and settings. InitWithDefaults fills a new save by walking each
 * DefDataManager definition list in its own order. It adds one default entry per definition, so
 * entry i lines up with definition i. The class is Serializable, so its public fields are stored
 * as they stand.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// One game save, the second object in the save file. Each Data* list holds an entry a definition,
/// index i matching definition i.
/// </summary>
[Serializable]
public class GameSave
{
	public string guid;

	//-- per definition
	public List<DataDigger> diggerData = new List<DataDigger>();
	/// <summary>
	/// Holds one entry for every upgrade of every digger, in the single flat order
	/// GetDiggerUpgradeDefs returns.
	/// </summary>
	public List<DataDiggerUpgrade> diggerUpgradeData = new List<DataDiggerUpgrade>();
	public List<DataHero> heroData = new List<DataHero>();
	public List<DataHeroSkill> heroSkillData = new List<DataHeroSkill>();
	public List<DataArtifact> artifactData = new List<DataArtifact>();
	public List<DataBuilding> buildingData = new List<DataBuilding>();
	public List<DataAchievement> achievementData = new List<DataAchievement>();
	public List<DataAdReward> adRewardData = new List<DataAdReward>();
	public List<DataAdOffer> adOfferData = new List<DataAdOffer>();
	public List<DataCashStoreItem> cashStoreItemData = new List<DataCashStoreItem>();
	public List<DataPlanet> planetData = new List<DataPlanet>();

	//-- indexed by enum value
	public List<bool> flags = new List<bool>();
	public List<bool> tutorialsViewed = new List<bool>();
	public List<double> stats = new List<double>();

	//-- currencies and progress
	public double money;
	/// <summary>
	/// Diamonds are a whole count in an int, unlike money and fossils, which are doubles so they
	/// can grow very large.
	/// </summary>
	public int diamonds;
	public double fossils;
	public double pendingPrestigeFossils;
	public int activePlanetId;
	public int curLayerId;
	public double pendingAwayCoins;
	/// <summary>
	/// Money a second the diggers earned when last saved; pays the time away.
	/// </summary>
	public double awayCoinsPerSecond;
	public int numEarthwormsDroppedDiamonds;

	//-- times (UTC)
	public DateTime lastSaveTime;
	public DateTime timeDoubleAwayCoinsAdOffered;
	public DateTime timeArtifactRerollAdWatched;
	public DateTime timeStarterPackOfferStarted;

	//-- settings
	public bool starterPackPurchased;
	public bool useScientificNotation;
	public bool allowAnalytics;

	public void InitWithDefaults(string guid)
	{
		this.guid = guid;
		DefDataManager defs = Singleton<DefDataManager>.Instance;
		// Created without a seed, so the planet seeds drawn from it differ between new saves.
		System.Random random = new System.Random();

		foreach (DefDigger def in defs.GetDiggerDefs()) {
			DataDigger data = new DataDigger();
			data.Init(def);
			diggerData.Add(data);
		}
		foreach (DefDiggerUpgrade def in defs.GetDiggerUpgradeDefs()) {
			DataDiggerUpgrade data = new DataDiggerUpgrade();
			data.Init(def.defId);
			diggerUpgradeData.Add(data);
		}
		foreach (DefHero def in defs.GetHeroDefs()) {
			DataHero data = new DataHero();
			data.Init(def);
			heroData.Add(data);
		}
		foreach (DefHeroSkill def in defs.GetHeroSkillDefs()) {
			DataHeroSkill data = new DataHeroSkill();
			data.Init(def);
			heroSkillData.Add(data);
		}
		foreach (DefArtifact def in defs.GetArtifactDefs()) {
			DataArtifact data = new DataArtifact();
			data.Init(def.defId);
			artifactData.Add(data);
		}
		foreach (DefBuilding def in defs.GetBuildingDefs()) {
			DataBuilding data = new DataBuilding();
			data.Init(def.defId);
			buildingData.Add(data);
		}
		foreach (DefAchievement def in defs.GetAchievementDefs()) {
			DataAchievement data = new DataAchievement();
			data.Init(def.defId);
			achievementData.Add(data);
		}
		foreach (DefAdReward def in defs.GetAdRewardDefs()) {
			DataAdReward data = new DataAdReward();
			// Each ad reward starts locked or unlocked as its definition says.
			data.Init(def.defId, def.startsUnlocked);
			adRewardData.Add(data);
		}
		foreach (DefAdOffer def in defs.GetAdOfferDefs()) {
			DataAdOffer data = new DataAdOffer();
			data.Init(def.defId);
			adOfferData.Add(data);
		}
		foreach (DefCashStoreItem def in defs.GetCashStoreItemDefs()) {
			DataCashStoreItem data = new DataCashStoreItem();
			data.Init(def.defId);
			cashStoreItemData.Add(data);
		}
		foreach (DefPlanet def in defs.GetPlanetDefs()) {
			DataPlanet data = new DataPlanet();
			// Each planet gets its own seed; random.Next() returns a value from 0 up to
			// int.MaxValue - 1, never negative.
			data.Init(def.defId, random.Next());
			planetData.Add(data);
		}

		// A fixed 13 slots, read by flag enum value, 0 to 12.
		for (int i = 0; i < 13; i++) {
			flags.Add(false);
		}
		// A fixed 18 slots, read by tutorial enum value, 0 to 17.
		for (int i = 0; i < 18; i++) {
			tutorialsViewed.Add(false);
		}
		// Unlike flags and tutorials, this list is sized from the GameStatType enum itself, with
		// one zero for each declared value.
		for (int i = 0; i < Enum.GetValues(typeof(GameStatType)).Length; i++) {
			stats.Add(0);
		}

		// The rest start at zero, false and DateTime.MinValue (no ad offered or watched yet).
		lastSaveTime = DateTime.UtcNow;
		// A new save starts with analytics allowed.
		allowAnalytics = true;
	}
}
