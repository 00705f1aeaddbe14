/*
 * Holds a planet's values from its sheet row. After loading, CacheValues gathers the planet's own
 * regions, so numRegions and GetPlanetRegionDef count within this planet rather than the whole
 * region sheet.
 */
using System.Collections.Generic;

[System.Serializable]
public class DefPlanet : DefBase
{
	/// <summary>
	/// Derived at load, not saved; numRegions throws NullReferenceException before CacheValues has
	/// run.
	/// </summary>
	[System.NonSerialized]
	private List<DefPlanetRegion> mPlanetRegionDefs;

	// exposed ints
	public int defId { get; private set; }
	public int normalAreasBeforeObsidianLayer { get; private set; }
	public int numRepeatsInRegion { get; private set; }
	public int numTileTypesIncludingObsidian { get; private set; }
	public int obsidianTileId { get; private set; }
	public int coreSampleTileId { get; private set; }

	// exposed numbers
	public double minDifficulty { get; private set; }

	/// <summary>
	/// Collects this planet's regions (DefPlanetRegion rows with its defId, in row order).
	/// </summary>
	public override void CacheValues()
	{
		// A new list each time keeps a second CacheValues call from doubling the regions.
		mPlanetRegionDefs = new List<DefPlanetRegion>();
		foreach (DefPlanetRegion regionDef in Singleton<DefDataManager>.Instance.GetPlanetRegionDefs()) {
			if (regionDef.planetDefId == defId) {
				mPlanetRegionDefs.Add(regionDef);
			}
		}
	}

	public int numRegions { get { return mPlanetRegionDefs.Count; } }

	public DefPlanetRegion GetPlanetRegionDef(int regionIndex)
	{
		// The index is planet-local: if region rows 4 and 5 belong to planet 1, index 0 returns
		// row 4.
		return mPlanetRegionDefs[regionIndex];
	}

	// exposed computeds
	public string planetName { get { return L.Get("PlanetName_{0}", defId); } }

	public DataPlanet planetData { get { return Singleton<PlayerDataManager>.Instance.GetPlanetData(defId); } }
}
