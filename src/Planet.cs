using System.Collections.Generic;

/// <summary>
/// A planet's regions in digging order. FinalizePlanetInitialization numbers the areas, gives each a
/// difficulty one step above the one before it and sets the region start indexes; layer look-ups
/// go to the region holding the layer.
/// </summary>
public class Planet
{
	private const int METERS_PER_BLOCK_ROW = 10;
	private const double DIFFICULTY_STEP_PER_AREA = 1;

	private List<PlanetRegion> mPlanetRegions = new List<PlanetRegion>();
	private int mNumLayers;
	private int mNumCoreSampleLayers;

	/// <summary>
	/// The def's shape comes in through the regions that PlanetTimeline adds.
	/// </summary>
	public Planet(DefPlanet planetDef)
	{
	}

	public void AddPlanetRegion(PlanetRegion region)
	{
		mPlanetRegions.Add(region);
	}

	public void FinalizePlanetInitialization(double minDifficulty)
	{
		int planetAreaNumber = 0;
		int obsidianAreaNumber = 0;
		int coreSampleAreaNumber = 0;
		double difficulty = minDifficulty;
		mNumLayers = 0;
		mNumCoreSampleLayers = 0;
		for (int r = 0; r < mPlanetRegions.Count; r++) {
			PlanetRegion region = mPlanetRegions[r];
			region.SetPlanetRegionNumber(r);
			region.SetStartIndex(mNumLayers);
			int regionAreaNumber = 0;
			foreach (PlanetArea area in region.areas) {
				area.difficulty = difficulty;
				difficulty += DIFFICULTY_STEP_PER_AREA;
				if (area.isObsidianLayer) {
					area.SetPlanetObsidianAreaNumber(obsidianAreaNumber++);
				} else if (area.isCoreSampleLayer) {
					area.SetPlanetCoreSampleAreaNumber(coreSampleAreaNumber++);
					mNumCoreSampleLayers += area.numLayers;
				} else {
					area.SetPlanetAreaNumber(planetAreaNumber++);
					area.SetRegionAreaNumber(regionAreaNumber++);
				}
			}
			mNumLayers += region.numLayers;
		}
	}

	//-- look-ups

	public PlanetRegion GetPlanetRegion(int regionIndex)
	{
		return mPlanetRegions[regionIndex];
	}

	public void GetLayerInfo(int layerIndex, ref PlanetLayerInfo planetLayerInfo)
	{
		RegionForLayer(layerIndex).GetLayerInfo(layerIndex, ref planetLayerInfo);
		planetLayerInfo.planetNumRegions = mPlanetRegions.Count;
	}

	public int GetTileTypeIdForLayer(int layerIndex)
	{
		return RegionForLayer(layerIndex).GetTileTypeIdForLayer(layerIndex);
	}

	/// <summary>
	/// The region whose layers hold layerIndex; an index past the end goes to the last region.
	/// </summary>
	private PlanetRegion RegionForLayer(int layerIndex)
	{
		for (int i = 0; i < mPlanetRegions.Count - 1; i++) {
			if (layerIndex < mPlanetRegions[i + 1].startIndex) {
				return mPlanetRegions[i];
			}
		}
		return mPlanetRegions[mPlanetRegions.Count - 1];
	}

	//-- sizes

	public int numLayers { get { return mNumLayers; } }
	public int numCoreSampleLayers { get { return mNumCoreSampleLayers; } }
	public int metersPerBlockRow { get { return METERS_PER_BLOCK_ROW; } }
	public int metersToPlanetCore { get { return mNumLayers * METERS_PER_BLOCK_ROW; } }
}
