/*
 * Sends game events to Unity Analytics: each public Log method writes new values into its own
 * prebuilt dictionary and passes it to Analytics.CustomEvent under a fixed event name. The
 * dictionaries are built once in Awake, after the base singleton setup, so every Log method
 * depends on Awake having run first. Values come from the def object or numbers passed in, or from
 * stats read from PlayerDataManager.Instance at the moment of the call. The purchase method also
 * records a revenue transaction alongside its custom events.
 */
using UnityEngine.Analytics;
using System.Collections.Generic;

/// <summary>
/// Manages calls to Analytics tools which are configured at the top level Analytics namespace
/// </summary>
public class AnalyticsManager : PersistentSingleton<AnalyticsManager>
{
    //we reuse dictionaries for analytics to avoid gc
    private Dictionary<string, object> mRewardedAdBeginDictionary;
    private Dictionary<string, object> mRewardedAdReasonDictionary;
    private Dictionary<string, object> mSpecialAdOfferDictionary;
    private Dictionary<string, object> mAchievementCompleteDictionary;
    private Dictionary<string, object> mInAppPurchaseDictionary;
    private Dictionary<string, object> mDiamondBoostPurchaseDictionary;
    private Dictionary<string, object> mPrestigeStatsDictionary;
    private Dictionary<string, object> mPrestigeUnlockedStatsDictionary;
    private Dictionary<string, object> mPlanetCompletedDictionary;
    private Dictionary<string, object> mPlanetCompletedFirstTimeDictionary;
    private Dictionary<string, object> mPlanetProgressFunnelDictionary;
    private Dictionary<string, object> mBuildingSkippedDictionary;
    private Dictionary<string, object> mAdRewardSkippedDictionary;
    private Dictionary<string, object> mDiggerFunnelDictionary;

    /// <summary>
    /// The base Awake runs first for the singleton setup; a Log call made before InitDictionaries
    /// runs would index a null dictionary and throw a NullReferenceException.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        InitDictionaries();
    }

    private void InitDictionaries()
    {
        // Every key is seeded with string.Empty so each event's key set is fixed up front; each
        // Log method overwrites all of its dictionary's keys before sending, so no placeholder
        // value is ever sent.
        mRewardedAdBeginDictionary = new Dictionary<string, object> { { "AdType", string.Empty } };
        mRewardedAdReasonDictionary = new Dictionary<string, object> { { "AdReason", string.Empty } };
        mSpecialAdOfferDictionary = new Dictionary<string, object> { { "PlayerChoice", string.Empty } };
        mAchievementCompleteDictionary = new Dictionary<string, object> { { "AchievementDefId", string.Empty } };
        mInAppPurchaseDictionary = new Dictionary<string, object> { { "IapId", string.Empty } };
        mDiamondBoostPurchaseDictionary = new Dictionary<string, object> { { "DiamondBoostDefId", string.Empty } };

        // Filled from the CUR_GAME stats, unlike the dictionaries below, which use lifetime
        // totals.
        mPrestigeStatsDictionary = new Dictionary<string, object>
            {
                { "NormalGroundLayersDestroyed", string.Empty },
                { "ObsidianLayersDestroyed", string.Empty },
                { "NumTaps", string.Empty }
            };

        mPrestigeUnlockedStatsDictionary = new Dictionary<string, object>
            {
                { "CurFossils", string.Empty },
                { "TotalTaps", string.Empty },
                { "AdsWatched", string.Empty },
                { "DiamondsEarned", string.Empty },
                { "DiamondsSpent", string.Empty },
                { "PlayTimeMinutes", string.Empty }
            };

        mPlanetCompletedDictionary = new Dictionary<string, object> { { "PlanetDefId", string.Empty } };

        mPlanetCompletedFirstTimeDictionary = new Dictionary<string, object>
            {
                { "PlanetDefId", string.Empty },
                { "CurFossils", string.Empty },
                { "FossilsSpent", string.Empty },
                { "DiamondsSpent", string.Empty },
                { "CurDiamonds", string.Empty },
                { "TotalTaps", string.Empty },
                { "LayersDestroyed", string.Empty },
                { "BigBangs", string.Empty },
                { "AdsWatched", string.Empty },
                { "PlayTimeMinutes", string.Empty}
            };

        mPlanetProgressFunnelDictionary = new Dictionary<string, object> {{ "PercentComplete", string.Empty }};

        mBuildingSkippedDictionary = new Dictionary<string, object>
            {
                { "BuildingDefId", string.Empty },
                { "DiamondsPaid", string.Empty },
                { "LevelSkipped", string.Empty },
                { "AdsWatched", string.Empty }
            };
        mAdRewardSkippedDictionary = new Dictionary<string, object>
            {
                { "AdRewardDefId", string.Empty },
                { "DiamondsPaid", string.Empty },
                { "AdsWatched", string.Empty }
            };
        mDiggerFunnelDictionary = new Dictionary<string, object> {{ "DiggerDefId", string.Empty }};
    }

    public void LogRewardedAdBegin(RewardedAdType rewardedAdType)
    {
        // The enum's ToString gives the member name, so the event value is that name rather than
        // its number.
        mRewardedAdBeginDictionary["AdType"] = rewardedAdType.ToString();
        Analytics.CustomEvent("RewardedAdBegin", mRewardedAdBeginDictionary);
    }

    public void LogRewardedAdReason(RewardedAdReason rewardedAdReason)
    {
        mRewardedAdReasonDictionary["AdReason"] = rewardedAdReason.ToString();
        Analytics.CustomEvent("RewardedAdReason", mRewardedAdReasonDictionary);
    }

    public void LogSpecialAdOffer(DefAdOffer adOfferDef, bool playerAccepted)
    {
        // Packs the offer and the player's answer into one value; a defId of 3 that was accepted
        // gives "3_True", and a declined one gives "3_False".
        mSpecialAdOfferDictionary["PlayerChoice"] = adOfferDef.defId + "_" + playerAccepted;
        Analytics.CustomEvent("SpecialAdOffer", mSpecialAdOfferDictionary);
    }

    public void LogAchievementComplete(DefAchievement achievementDef)
    {
        // The letter prefix marks the id's kind, so a defId of 12 is sent as "A12"; the other Log
        // methods use their own prefixes, such as "ID", "DB", "P", "B" and "AR".
        mAchievementCompleteDictionary["AchievementDefId"] = "A" + achievementDef.defId;
        Analytics.CustomEvent("AchievementComplete", mAchievementCompleteDictionary);
    }

    public void LogInAppPurchase(DefCashStoreItem cashStoreItemDef, string storeItemId, decimal amount, string currencyCode)
    {
        mInAppPurchaseDictionary["IapId"] = "ID" + cashStoreItemDef.defId;
        // The same dictionary is sent under two event names, then Analytics.Transaction records
        // the store id, price and currency code as revenue.
        Analytics.CustomEvent("InAppPurchaseAll", mInAppPurchaseDictionary);
        Analytics.CustomEvent("InAppPurchaseGooglePlay", mInAppPurchaseDictionary);
        Analytics.Transaction(storeItemId, amount, currencyCode);
    }

    public void LogDiamondBoostPurchaseComplete(DefDiamondBoost diamondBoostDef)
    {
        mDiamondBoostPurchaseDictionary["DiamondBoostDefId"] = "DB" + diamondBoostDef.defId;
        Analytics.CustomEvent("DiamondBoostPurchase", mDiamondBoostPurchaseDictionary);
    }

    public void LogPlayerPrestiged()
    {
        var playerDataManager = PlayerDataManager.Instance;
        // Each value is whatever ReadStat returns, boxed into the object slot that held
        // string.Empty at startup.
        mPrestigeStatsDictionary["NormalGroundLayersDestroyed"] = playerDataManager.ReadStat(GameStatType.CUR_GAME_NORMAL_GROUND_LAYERS_DESTROYED);
        mPrestigeStatsDictionary["ObsidianLayersDestroyed"] = playerDataManager.ReadStat(GameStatType.CUR_GAME_OBSIDIAN_LAYERS_DESTROYED);
        mPrestigeStatsDictionary["NumTaps"] = playerDataManager.ReadStat(GameStatType.CUR_GAME_TAPS);
        Analytics.CustomEvent("PrestigeStats", mPrestigeStatsDictionary);
    }

    public void LogPrestigeUnlocked()
    {
        mPrestigeUnlockedStatsDictionary["CurFossils"] = PlayerDataManager.Instance.curFossils;
        mPrestigeUnlockedStatsDictionary["TotalTaps"] = PlayerDataManager.Instance.ReadStat(GameStatType.TAPS);
        mPrestigeUnlockedStatsDictionary["AdsWatched"] = PlayerDataManager.Instance.ReadStat(GameStatType.ADS_WATCHED);
        mPrestigeUnlockedStatsDictionary["DiamondsEarned"] = PlayerDataManager.Instance.ReadStat(GameStatType.DIAMONDS_EARNED);
        mPrestigeUnlockedStatsDictionary["DiamondsSpent"] = PlayerDataManager.Instance.ReadStat(GameStatType.DIAMONDS_SPENT);
        // The stat is divided by 60 as a double and then rounded with Math.Round, which rounds
        // midpoints to the even number: 150 gives 2.5 and is sent as 2, while 210 gives 3.5 and is
        // sent as 4.
        mPrestigeUnlockedStatsDictionary["PlayTimeMinutes"] = System.Math.Round(PlayerDataManager.Instance.ReadStat(GameStatType.PLAY_TIME)/60d);
        Analytics.CustomEvent("PrestigeUnlocked", mPrestigeUnlockedStatsDictionary);
    }

    public void LogPlanetComplete(DefPlanet planetDef)
    {
        mPlanetCompletedDictionary["PlanetDefId"] = "P" + planetDef.defId;
        Analytics.CustomEvent("PlanetComplete", mPlanetCompletedDictionary);
    }

    /// <summary>
    /// Sends the same prefixed planet id as LogPlanetComplete, plus a snapshot of currency, taps,
    /// layers, prestige count, ads watched and play time.
    /// </summary>
    public void LogPlanetCompleteFirstTime(DefPlanet planetDef)
    {
        mPlanetCompletedFirstTimeDictionary["PlanetDefId"] = "P" + planetDef.defId;
        mPlanetCompletedFirstTimeDictionary["CurFossils"] = PlayerDataManager.Instance.curFossils;
        mPlanetCompletedFirstTimeDictionary["FossilsSpent"] = PlayerDataManager.Instance.ReadStat(GameStatType.FOSSILS_SPENT);
        mPlanetCompletedFirstTimeDictionary["DiamondsSpent"] = PlayerDataManager.Instance.ReadStat(GameStatType.DIAMONDS_SPENT);
        mPlanetCompletedFirstTimeDictionary["CurDiamonds"] = PlayerDataManager.Instance.curDiamonds;
        mPlanetCompletedFirstTimeDictionary["TotalTaps"] = PlayerDataManager.Instance.ReadStat(GameStatType.TAPS);
        mPlanetCompletedFirstTimeDictionary["LayersDestroyed"] = PlayerDataManager.Instance.ReadStat(GameStatType.TOTAL_GROUND_LAYERS_DESTROYED);
        mPlanetCompletedFirstTimeDictionary["BigBangs"] = PlayerDataManager.Instance.ReadStat(GameStatType.NUM_TIMES_PRESTIGED);
        mPlanetCompletedFirstTimeDictionary["AdsWatched"] = PlayerDataManager.Instance.ReadStat(GameStatType.ADS_WATCHED);
        mPlanetCompletedFirstTimeDictionary["PlayTimeMinutes"] = System.Math.Round(PlayerDataManager.Instance.ReadStat(GameStatType.PLAY_TIME) / 60d);
        Analytics.CustomEvent("PlanetCompleteFirstTime", mPlanetCompletedFirstTimeDictionary);
    }

    public void LogPlanetPercentCompleteFunnel(DefPlanet planetDef, int percentComplete)
    {
        mPlanetProgressFunnelDictionary["PercentComplete"] = percentComplete;
        // The event name carries the planet, so a defId of 2 gives "Planet2PercentComplete", and
        // each planet gets its own event with the raw int percentage.
        string funnelName = "Planet" + planetDef.defId + "PercentComplete";
        Analytics.CustomEvent(funnelName, mPlanetProgressFunnelDictionary);
    }

    public void LogBuildingPaidToSkip(DefBuilding buildingDef, int diamondsPaid, int levelSkipped)
    {
        mBuildingSkippedDictionary["BuildingDefId"] = "B" + buildingDef.defId;
        mBuildingSkippedDictionary["DiamondsPaid"] = diamondsPaid;
        mBuildingSkippedDictionary["LevelSkipped"] = levelSkipped;
        // Ads watched is read at the moment of the skip, so it is the lifetime count up to this
        // purchase.
        mBuildingSkippedDictionary["AdsWatched"] = PlayerDataManager.Instance.ReadStat(GameStatType.ADS_WATCHED);
        Analytics.CustomEvent("BuildingSkipped", mBuildingSkippedDictionary);
    }

    public void LogAdRewardPaidToSkip(DefAdReward adRewardDef, int diamondsPaid)
    {
        mAdRewardSkippedDictionary["AdRewardDefId"] = "AR" + adRewardDef.defId;
        mAdRewardSkippedDictionary["DiamondsPaid"] = diamondsPaid;
        mAdRewardSkippedDictionary["AdsWatched"] = PlayerDataManager.Instance.ReadStat(GameStatType.ADS_WATCHED);
        Analytics.CustomEvent("AdRewardSkipped", mAdRewardSkippedDictionary);
    }

    public void LogDiggerPurchaseFunnel(DefDigger diggerDef)
    {
        // The defId is stored without a letter prefix, unlike in the other Log methods.
        mDiggerFunnelDictionary["DiggerDefId"] = diggerDef.defId;
        Analytics.CustomEvent("DiggerPurchased", mDiggerFunnelDictionary);
    }
}
