/*
 * Fills every definition list once, when the singleton wakes. Each sheet is read by LoadSheet, and
 * each of its cells is turned by ParseCell into the type of the property named in that column.
 * After all lists are set, the CacheValues pass runs, and from then on the getters give read
 * access by list index. A missing sheet gives an empty list. A blank row is skipped and does not
 * take up an index, so a def's index counts only non-blank rows. The getters throw
 * ArgumentOutOfRangeException on an id outside the list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Loads every definition from its tab-separated sheet Resources/Data/{DefType}.txt (header row =
/// property names, a row a def, row order = defId), then calls CacheValues on each (digger upgrades
/// before diggers, planet regions before planets).
/// </summary>
public class DefDataManager : PersistentSingleton<DefDataManager>
{
	private List<DefDigger> mDiggerDefs;
	private List<DefDiggerUpgrade> mDiggerUpgradeDefs;
	private List<DefHero> mHeroDefs;
	private List<DefHeroSkill> mHeroSkillDefs;
	private List<DefArtifact> mArtifactDefs;
	private List<DefBuilding> mBuildingDefs;
	private List<DefAchievement> mAchievementDefs;
	private List<DefAdReward> mAdRewardDefs;
	private List<DefAdOffer> mAdOfferDefs;
	private List<DefCashStoreItem> mCashStoreItemDefs;
	private List<DefDiamondBoost> mDiamondBoostDefs;
	private List<DefGameStatType> mGameStatTypeDefs;
	private List<DefItemDrop> mItemDropDefs;
	private List<DefPlanetRegion> mPlanetRegionDefs;
	private List<DefPlanet> mPlanetDefs;

	public override void Awake()
	{
		base.Awake();
		LoadAll();
	}

	//-- loading

	private void LoadAll()
	{
		List<DefBase> all = new List<DefBase>();
		mDiggerUpgradeDefs = LoadSheet<DefDiggerUpgrade>(all);
		mDiggerDefs = LoadSheet<DefDigger>(all);
		mHeroDefs = LoadSheet<DefHero>(all);
		mHeroSkillDefs = LoadSheet<DefHeroSkill>(all);
		mArtifactDefs = LoadSheet<DefArtifact>(all);
		mBuildingDefs = LoadSheet<DefBuilding>(all);
		mAchievementDefs = LoadSheet<DefAchievement>(all);
		mAdRewardDefs = LoadSheet<DefAdReward>(all);
		mAdOfferDefs = LoadSheet<DefAdOffer>(all);
		mCashStoreItemDefs = LoadSheet<DefCashStoreItem>(all);
		mDiamondBoostDefs = LoadSheet<DefDiamondBoost>(all);
		mGameStatTypeDefs = LoadSheet<DefGameStatType>(all);
		mItemDropDefs = LoadSheet<DefItemDrop>(all);
		mPlanetRegionDefs = LoadSheet<DefPlanetRegion>(all);
		mPlanetDefs = LoadSheet<DefPlanet>(all);
		// After every sheet is set, in load order.
		foreach (DefBase def in all) {
			// DefPlanet.CacheValues reads the region list through GetPlanetRegionDefs, so this
			// pass has to wait until every list field is assigned; run inside LoadSheet, the
			// getter would still return null.
			def.CacheValues();
		}
	}

	/// <summary>
	/// The sheet name is the type name, so DefPlanet reads Data/DefPlanet. Each parsed def goes
	/// both into the returned list and into the shared all list.
	/// </summary>
	private static List<T> LoadSheet<T>(List<DefBase> all) where T : DefBase, new()
	{
		List<T> defs = new List<T>();
		string sheetName = typeof(T).Name;
		TextAsset asset = Resources.Load("Data/" + sheetName) as TextAsset;
		if (asset == null) {
			Debug.LogError("DefDataManager - missing sheet Data/{0}", sheetName);
			return defs;
		}
		// Carriage returns are stripped so that Windows line endings do not leave "\r" on each
		// row's last cell. A trailing newline gives an empty last line, which the blank-row check
		// skips.
		string[] lines = asset.text.Replace("\r", "").Split('\n');
		string[] header = lines[0].Split('\t');
		PropertyInfo[] properties = new PropertyInfo[header.Length];
		for (int c = 0; c < header.Length; c++) {
			// CanWrite is true for a private set, which is how the defs' private-set properties
			// get filled. A computed such as name has no setter, so a column named after it is
			// logged and ignored.
			properties[c] = typeof(T).GetProperty(header[c].Trim(), BindingFlags.Public | BindingFlags.Instance);
			if (properties[c] == null || !properties[c].CanWrite) {
				Debug.LogError("DefDataManager - {0} has no settable property {1}", sheetName, header[c]);
				// A nulled column is skipped in every row, so the sheet still loads without it.
				properties[c] = null;
			}
		}
		for (int r = 1; r < lines.Length; r++) {
			if (lines[r].Trim().Length == 0) {
				continue;
			}
			string[] cells = lines[r].Split('\t');
			T def = new T();
			// On a short row, the properties past its last cell keep their defaults; cells past
			// the header's width are ignored.
			for (int c = 0; c < properties.Length && c < cells.Length; c++) {
				if (properties[c] != null) {
					properties[c].SetValue(def, ParseCell(cells[c].Trim(), properties[c].PropertyType));
				}
			}
			defs.Add(def);
			all.Add(def);
		}
		return defs;
	}

	/// <summary>
	/// An empty numeric cell becomes 0, while a non-empty cell that does not parse throws
	/// FormatException. A bool is true only for "1" or "true" in any case, so an empty cell is
	/// false.
	/// </summary>
	private static object ParseCell(string cell, Type type)
	{
		CultureInfo inv = CultureInfo.InvariantCulture;
		if (type == typeof(string)) {
			return cell;
		}
		if (type == typeof(int)) {
			return cell.Length == 0 ? 0 : int.Parse(cell, inv);
		}
		if (type == typeof(double)) {
			return cell.Length == 0 ? 0d : double.Parse(cell, inv);
		}
		if (type == typeof(float)) {
			return cell.Length == 0 ? 0f : float.Parse(cell, inv);
		}
		if (type == typeof(bool)) {
			return cell == "1" || cell.Equals("true", StringComparison.OrdinalIgnoreCase);
		}
		// A list cell of "3, 5,,7" gives [3, 5, 7], and an empty cell gives an empty list.
		if (type == typeof(List<int>)) {
			List<int> list = new List<int>();
			foreach (string item in cell.Split(',')) {
				if (item.Trim().Length > 0) {
					list.Add(int.Parse(item.Trim(), inv));
				}
			}
			return list;
		}
		// This exception is not caught in LoadSheet, so an unsupported property type stops
		// LoadAll.
		throw new NotSupportedException("DefDataManager - cannot parse a " + type.Name);
	}

	//-- getters (lists in defId order; a def's id is its index)

	public List<DefDigger> GetDiggerDefs() { return mDiggerDefs; }
	public DefDigger GetDiggerDef(int defId) { return mDiggerDefs[defId]; }
	public List<DefDiggerUpgrade> GetDiggerUpgradeDefs() { return mDiggerUpgradeDefs; }
	public DefDiggerUpgrade GetDiggerUpgradeDef(int defId) { return mDiggerUpgradeDefs[defId]; }
	public List<DefHero> GetHeroDefs() { return mHeroDefs; }
	public DefHero GetHeroDef(int defId) { return mHeroDefs[defId]; }
	public List<DefHeroSkill> GetHeroSkillDefs() { return mHeroSkillDefs; }
	public DefHeroSkill GetHeroSkillDef(int defId) { return mHeroSkillDefs[defId]; }
	public List<DefArtifact> GetArtifactDefs() { return mArtifactDefs; }
	public DefArtifact GetArtifactDef(int defId) { return mArtifactDefs[defId]; }
	public List<DefBuilding> GetBuildingDefs() { return mBuildingDefs; }
	public DefBuilding GetBuildingDef(int defId) { return mBuildingDefs[defId]; }
	public List<DefAchievement> GetAchievementDefs() { return mAchievementDefs; }
	public DefAchievement GetAchievementDef(int defId) { return mAchievementDefs[defId]; }
	public List<DefAdReward> GetAdRewardDefs() { return mAdRewardDefs; }
	public DefAdReward GetAdRewardDef(int defId) { return mAdRewardDefs[defId]; }
	public List<DefAdOffer> GetAdOfferDefs() { return mAdOfferDefs; }
	public List<DefCashStoreItem> GetCashStoreItemDefs() { return mCashStoreItemDefs; }
	public DefCashStoreItem GetCashStoreItemDef(int defId) { return mCashStoreItemDefs[defId]; }
	public List<DefDiamondBoost> GetDiamondBoostDefs() { return mDiamondBoostDefs; }
	public DefDiamondBoost GetDiamondBoostDef(int defId) { return mDiamondBoostDefs[defId]; }
	public List<DefGameStatType> GetGameStatTypeDefs() { return mGameStatTypeDefs; }
	public DefGameStatType GetGameStatTypeDef(int defId) { return mGameStatTypeDefs[defId]; }
	public DefItemDrop GetItemDropDef(int defId) { return mItemDropDefs[defId]; }
	public List<DefPlanetRegion> GetPlanetRegionDefs() { return mPlanetRegionDefs; }
	public List<DefPlanet> GetPlanetDefs() { return mPlanetDefs; }
	public DefPlanet GetPlanetDef(int defId) { return mPlanetDefs[defId]; }
}
