/*
 * Awake opens the save file in the app's persistent data folder, creating a new save first when
 * none exists, makes its game save the active one, brings it up to the current version and credits
 * coins earned while away. Pausing saves; resuming credits away coins again and then raises the
 * resume event. Every other member reads or changes fields of the active save, so
 * SetActiveGameSave must have run before any of them. Purchases spend money and then ask the
 * player, when one exists, to recompute DPS.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Owns the save: loads or creates it at start, saves it on pause and quit, and holds the
/// currencies, stats, flags, tutorials and per-definition data, raising an event for each change.
/// </summary>
public class PlayerDataManager : PersistentSingleton<PlayerDataManager>
{
	/// <summary>
	/// deltaMoney is signed: SpendMoney arrives here as a negative amount.
	/// </summary>
	public delegate void MoneyModified(double totalMoney, double deltaMoney);
	public delegate void DiamondsModified(int totalDiamonds, int deltaDiamonds);
	public delegate void FossilsModified();
	public delegate void NumberFormatToggled(bool useScientificNotation);
	public delegate void PendingAwayCoinsModified();
	public delegate void StarterPackPurchased();
	/// <summary>
	/// elapsedTimeS is measured from the last save, which pausing writes, so it is the time spent
	/// paused.
	/// </summary>
	public delegate void ApplicationResumed(float elapsedTimeS, DateTime curDateTime);

	public static event MoneyModified OnMoneyModified;
	public static event DiamondsModified OnDiamondsModified;
	public static event FossilsModified OnFossilsModified;
	public static event NumberFormatToggled OnNumberFormatToggled;
	public static event PendingAwayCoinsModified OnPendingAwayCoinsModified;
	public static event StarterPackPurchased OnStarterPackPurchased;
	public static event ApplicationResumed OnApplicationResumed;

	/// <summary>
	/// Passed both when a new save is created and to the update step that brings an older save up
	/// to this version.
	/// </summary>
	public const int CURRENT_VERSION = 2;
	/// <summary>
	/// 30 * 60 = 1800 seconds between double-away-coins offers.
	/// </summary>
	const double MIN_SECONDS_BETWEEN_DOUBLE_AWAY_COINS_AD_OFFERS = 30 * 60;
	/// <summary>
	/// 24 * 60 * 60 = 86400 seconds, one day.
	/// </summary>
	const double STARTER_PACK_LIMITED_TIME_S = 24 * 60 * 60;

	private GameSaveManager mGameSaveManager;
	private GameSave mGameSave;

	//-- lifecycle

	public override void Awake()
	{
		base.Awake();
		mGameSaveManager = new GameSaveManager(Path.Combine(Application.persistentDataPath, "game.ttd"));
		if (!mGameSaveManager.dataExists) {
			mGameSaveManager.CreateNewSaveData(CURRENT_VERSION);
		}
		// Must run before AddAwayCoinsSinceLastSave, which reads mGameSave.lastSaveTime.
		SetActiveGameSave();
		GameSaveUpdates.Update(mGameSaveManager.accountData, mGameSaveManager.gameSave, CURRENT_VERSION);
		AddAwayCoinsSinceLastSave(DateTime.UtcNow);
	}

	void Update()
	{
		// PLAY_TIME grows by each frame's seconds.
		ModifyStat(GameStatType.PLAY_TIME, Time.deltaTime);
	}

	void OnApplicationPause(bool paused)
	{
		if (paused) {
			Save();
			return;
		}
		DateTime now = DateTime.UtcNow;
		// Taken before AddAwayCoinsSinceLastSave, which moves lastSaveTime to now; computed after
		// it, the span would be zero.
		float elapsedS = (float)(now - mGameSave.lastSaveTime).TotalSeconds;
		AddAwayCoinsSinceLastSave(now);
		if (OnApplicationResumed != null) {
			OnApplicationResumed(elapsedS, now);
		}
	}

	void OnApplicationQuit()
	{
		Save();
	}

	//-- save

	public DataAccount accountData { get { return mGameSaveManager.accountData; } }
	public GameSave gameSave { get { return mGameSave; } }

	public void SetActiveGameSave()
	{
		mGameSave = mGameSaveManager.gameSave;
	}

	public void Save()
	{
		// Stamped before writing, so the file holds the time used for the next away-coins span.
		mGameSave.lastSaveTime = DateTime.UtcNow;
		mGameSaveManager.Save();
	}

	/// <summary>
	/// Pays the diggers' earning rate for the time since the last save, then marks the time up to now as paid.
	/// </summary>
	private void AddAwayCoinsSinceLastSave(DateTime now)
	{
		// A clock set back gives a negative span, so no coins are added, but lastSaveTime still
		// moves to now.
		double elapsedS = (now - mGameSave.lastSaveTime).TotalSeconds;
		mGameSave.lastSaveTime = now;
		// 3600 seconds away at 2.5 coins a second gives 9000 pending coins; Math.Round with no
		// mode sends halves to the even neighbour.
		double coins = Math.Round(elapsedS * mGameSave.awayCoinsPerSecond);
		if (coins > 0) {
			mGameSave.pendingAwayCoins += coins;
			if (OnPendingAwayCoinsModified != null) {
				OnPendingAwayCoinsModified();
			}
		}
	}

	//-- money

	public double curMoney { get { return mGameSave.money; } }

	public bool CanAffordPurchaseWithMoney(double cost)
	{
		// SpendMoney itself checks nothing, so the balance can go below zero unless this is
		// checked first.
		return mGameSave.money >= cost;
	}

	public void AddMoney(double amount)
	{
		mGameSave.money += amount;
		if (OnMoneyModified != null) {
			OnMoneyModified(mGameSave.money, amount);
		}
	}

	public void SpendMoney(double amount)
	{
		// Routed through AddMoney so the money event fires with the negative delta.
		AddMoney(-amount);
	}

	//-- diamonds

	public int curDiamonds { get { return mGameSave.diamonds; } }

	public bool CanAffordPurchaseWithDiamonds(int cost)
	{
		return mGameSave.diamonds >= cost;
	}

	public void AddDiamonds(int amount)
	{
		mGameSave.diamonds += amount;
		// Every diamond added counts as earned, including diamond packs bought in the store.
		ModifyStat(GameStatType.DIAMONDS_EARNED, amount);
		// Diamonds pay for buildings, so the first ones earned open the building list.
		SetFlag(FlagType.SHOW_BUILDING_LIST_ITEMS);
		if (OnDiamondsModified != null) {
			OnDiamondsModified(mGameSave.diamonds, amount);
		}
	}

	public void SpendDiamonds(int amount)
	{
		mGameSave.diamonds -= amount;
		// The stat counts the positive amount spent, while the event gets the negative delta.
		ModifyStat(GameStatType.DIAMONDS_SPENT, amount);
		if (OnDiamondsModified != null) {
			OnDiamondsModified(mGameSave.diamonds, -amount);
		}
	}

	//-- fossils

	public double curFossils { get { return mGameSave.fossils; } }
	public double curPendingPrestigeFossils { get { return mGameSave.pendingPrestigeFossils; } }

	public bool CanAffordPurchaseWithFossils(double cost)
	{
		return mGameSave.fossils >= cost;
	}

	public void AddFossils(double amount)
	{
		// Unlike spending, adding fossils updates no stat.
		mGameSave.fossils += amount;
		RaiseFossilsModified();
	}

	public void SpendFossils(double amount)
	{
		mGameSave.fossils -= amount;
		ModifyStat(GameStatType.FOSSILS_SPENT, amount);
		RaiseFossilsModified();
	}

	public void AddPendingPrestigeFossils(double amount)
	{
		mGameSave.pendingPrestigeFossils += amount;
		// The stat keeps the highest pending total: pending rising to 60 over a stored 50 writes
		// 60, and later lower totals leave it alone.
		if (mGameSave.pendingPrestigeFossils > ReadStat(GameStatType.MAX_PENDING_FOSSILS)) {
			mGameSave.stats[(int)GameStatType.MAX_PENDING_FOSSILS] = mGameSave.pendingPrestigeFossils;
		}
		RaiseFossilsModified();
	}

	private void RaiseFossilsModified()
	{
		if (OnFossilsModified != null) {
			OnFossilsModified();
		}
	}

	//-- stats

	public double ReadStat(GameStatType statType)
	{
		// Stats, flags and tutorials are arrays indexed by the enum value, so each needs an entry
		// for every value of its enum.
		return mGameSave.stats[(int)statType];
	}

	public void ModifyStat(GameStatType statType, double amount)
	{
		mGameSave.stats[(int)statType] += amount;
	}

	public void IncrementNumEarthwormsDroppedDiamonds()
	{
		mGameSave.numEarthwormsDroppedDiamonds++;
	}

	//-- flags and tutorials

	public bool FlagIsSet(FlagType flag)
	{
		return mGameSave.flags[(int)flag];
	}

	public void SetFlag(FlagType flag)
	{
		// Flags are only ever set to true here; nothing in this class clears one.
		mGameSave.flags[(int)flag] = true;
	}

	public bool TutorialHasBeenViewed(TutorialType tutorialType)
	{
		return mGameSave.tutorialsViewed[(int)tutorialType];
	}

	public void SetTutorialViewed(TutorialType tutorialType)
	{
		mGameSave.tutorialsViewed[(int)tutorialType] = true;
	}

	//-- per definition data

	public DataDigger GetDiggerData(int diggerDefId) { return mGameSave.diggerData[diggerDefId]; }
	public DataDiggerUpgrade GetDiggerUpgradeData(int diggerUpgradeDefId) { return mGameSave.diggerUpgradeData[diggerUpgradeDefId]; }
	public DataHero GetHeroData(int heroDefId) { return mGameSave.heroData[heroDefId]; }
	public DataHeroSkill GetHeroSkillData(int heroSkillDefId) { return mGameSave.heroSkillData[heroSkillDefId]; }
	public DataArtifact GetArtifactData(int artifactDefId) { return mGameSave.artifactData[artifactDefId]; }
	public DataBuilding GetBuildingData(int defId) { return mGameSave.buildingData[defId]; }
	public DataAchievement GetAchievementData(int defId) { return mGameSave.achievementData[defId]; }
	public DataAdReward GetAdRewardData(int adRewardDefId) { return mGameSave.adRewardData[adRewardDefId]; }
	public DataAdOffer GetAdOfferData(int defId) { return mGameSave.adOfferData[defId]; }
	public DataCashStoreItem GetCashStoreItemData(int cashStoreItemDefId) { return mGameSave.cashStoreItemData[cashStoreItemDefId]; }
	public DataPlanet GetPlanetData(int planetDefId) { return mGameSave.planetData[planetDefId]; }

	public DefPlanet activePlanetDef { get { return Singleton<DefDataManager>.Instance.GetPlanetDef(mGameSave.activePlanetId); } }
	public DataPlanet activePlanetData { get { return GetPlanetData(mGameSave.activePlanetId); } }

	//-- purchases

	/// <summary>
	/// Money for the digger's next numLevels levels.
	/// </summary>
	public double CostForDiggerLevels(DefDigger diggerDef, int numLevels)
	{
		return Helpers.CostForLevels(diggerDef.costForLevel, GetDiggerData(diggerDef.defId).level, numLevels);
	}

	/// <summary>
	/// Raises the digger by numLevels, unlocks the upgrades its new level reaches and spends the cost
	/// of those levels.
	/// </summary>
	public void LevelUpDigger(DefDigger diggerDef, int numLevels)
	{
		DataDigger diggerData = GetDiggerData(diggerDef.defId);
		// Priced before the level rises, because the cost starts from the current level;
		// afterwards it would price the following levels.
		double cost = CostForDiggerLevels(diggerDef, numLevels);
		// Read before the level changes, so the purchase funnel is logged only for the digger's
		// first purchase.
		bool firstLevel = diggerData.level == 0;
		diggerData.level += numLevels;
		foreach (DefDiggerUpgrade upgradeDef in diggerDef.diggerUpgradeDefs) {
			DataDiggerUpgrade upgradeData = GetDiggerUpgradeData(upgradeDef.defId);
			// A jump of several levels unlocks every upgrade it passes: level 8 plus 5 reaches 13
			// and unlocks upgrades with unlock levels 10 and 12 together.
			if (!upgradeData.isUnlocked && diggerData.level >= upgradeDef.unlockLevel) {
				upgradeData.isUnlocked = true;
				SetFlag(FlagType.SHOW_PURCHASE_ALL_DIGGER_UPGRADES_LIST_ITEM);
			}
		}
		// No affordability check here; the cost is spent whatever the balance.
		SpendMoney(cost);
		if (firstLevel && Constants.LOG_ANALYTICS) {
			Singleton<AnalyticsManager>.Instance.LogDiggerPurchaseFunnel(diggerDef);
		}
		RecalculateDps();
	}

	/// <summary>
	/// Buys the upgrade; recalculateDps false leaves the DPS update to the caller (buy-all).
	/// </summary>
	public void PurchaseDiggerUpgrade(DefDiggerUpgrade diggerUpgradeDef, bool recalculateDps)
	{
		// Marked bought before the money is spent, and DPS reads the purchased flag, so the later
		// recalculation counts it.
		GetDiggerUpgradeData(diggerUpgradeDef.defId).isPurchased = true;
		SpendMoney(diggerUpgradeDef.cost);
		if (recalculateDps) {
			RecalculateDps();
		}
	}

	private void RecalculateDps()
	{
		// Skips the recalculation when no ClickGame is registered or it has no player yet.
		if (Singleton<ClickGame>.exists && Singleton<ClickGame>.Instance.player != null) {
			Singleton<ClickGame>.Instance.player.RecalculateDps();
		}
	}

	//-- prestige

	/// <summary>
	/// Pending fossils become fossils; money, diggers, upgrades, heroes, hero skills, the current-game
	/// stats and the active planet's progress start over.
	/// </summary>
	public void ResetForPrestige()
	{
		DefDataManager defs = Singleton<DefDataManager>.Instance;
		// Pending fossils are moved into fossils before being zeroed.
		mGameSave.fossils += mGameSave.pendingPrestigeFossils;
		mGameSave.pendingPrestigeFossils = 0;
		// Counted before the reset loop, so it survives unless its own def is a current-game stat.
		ModifyStat(GameStatType.NUM_TIMES_PRESTIGED, 1);
		foreach (DefGameStatType def in defs.GetGameStatTypeDefs()) {
			if (def.isCurGameStat) {
				mGameSave.stats[def.defId] = 0;
			}
		}
		foreach (DefDigger def in defs.GetDiggerDefs()) {
			GetDiggerData(def.defId).Init(def);
		}
		foreach (DefDiggerUpgrade def in defs.GetDiggerUpgradeDefs()) {
			GetDiggerUpgradeData(def.defId).Init(def.defId);
		}
		foreach (DefHero def in defs.GetHeroDefs()) {
			GetHeroData(def.defId).Init(def);
		}
		foreach (DefHeroSkill def in defs.GetHeroSkillDefs()) {
			GetHeroSkillData(def.defId).Init(def);
		}
		// Only the active planet loses its completion; other planets' data is left alone.
		activePlanetData.currentlyComplete = false;
		mGameSave.curLayerId = 0;
		// One fossils event covers the whole reset.
		RaiseFossilsModified();
		// Spending the whole balance zeroes money through SpendMoney, so the money event fires:
		// 500 becomes 0 with delta -500.
		SpendMoney(mGameSave.money);
	}

	//-- away coins

	public double pendingAwayCoins { get { return mGameSave.pendingAwayCoins; } }

	public void ResetPendingAwayCoins()
	{
		mGameSave.pendingAwayCoins = 0;
		if (OnPendingAwayCoinsModified != null) {
			OnPendingAwayCoinsModified();
		}
	}

	public bool shouldOfferDoubleAwayCoinsAd {
		// True once 1800 seconds have passed since the last offer was recorded.
		get { return (DateTime.UtcNow - mGameSave.timeDoubleAwayCoinsAdOffered).TotalSeconds >= MIN_SECONDS_BETWEEN_DOUBLE_AWAY_COINS_AD_OFFERS; }
	}

	public void UpdateTimeDoubleAwayCoinsAdOffered()
	{
		mGameSave.timeDoubleAwayCoinsAdOffered = DateTime.UtcNow;
	}

	//-- ads

	public DateTime timeArtifactRerollAdWatched { get { return mGameSave.timeArtifactRerollAdWatched; } }

	public void UpdateTimeArtifactRerollAdWatched()
	{
		mGameSave.timeArtifactRerollAdWatched = DateTime.UtcNow;
	}

	//-- starter pack

	public bool starterPackPurchased { get { return mGameSave.starterPackPurchased; } }

	/// <summary>
	/// Time left of the limited-time offer; none before it starts or after it runs out, when the store offers the pack.
	/// </summary>
	public double starterPackLimitedTimeRemainingS {
		// Started 3600 seconds ago gives 86400 - 3600 = 82800; after 86400 seconds, or when never
		// started and the start is DateTime.MinValue, the huge span clamps to 0.
		get { return Math.Max(0, STARTER_PACK_LIMITED_TIME_S - (DateTime.UtcNow - mGameSave.timeStarterPackOfferStarted).TotalSeconds); }
	}

	/// <summary>
	/// Starts the limited-time offer once, on a save whose pack is unbought; true when it starts now.
	/// </summary>
	public bool StartStarterPackOffer()
	{
		// DateTime.MinValue marks an offer never started; once set, nothing here resets it, so the
		// offer starts at most once.
		if (mGameSave.starterPackPurchased || mGameSave.timeStarterPackOfferStarted != DateTime.MinValue) {
			return false;
		}
		mGameSave.timeStarterPackOfferStarted = DateTime.UtcNow;
		return true;
	}

	public void SetStarterPackPurchased()
	{
		// The store's starter pack purchase calls this after counting the purchase and recomputing
		// DPS.
		mGameSave.starterPackPurchased = true;
		if (OnStarterPackPurchased != null) {
			OnStarterPackPurchased();
		}
	}

	//-- settings

	public bool useScientificNotation { get { return mGameSave.useScientificNotation; } }
	public bool allowAnalytics { get { return mGameSave.allowAnalytics; } }

	public void ToggleNumberFormat()
	{
		// Flips the setting and sends the new value to listeners.
		mGameSave.useScientificNotation = !mGameSave.useScientificNotation;
		if (OnNumberFormatToggled != null) {
			OnNumberFormatToggled(mGameSave.useScientificNotation);
		}
	}

	//-- music

	public void PlaySong(string songName)
	{
		AudioSource.PlayClipAtPoint(songName, Vector3.zero);
	}
}
