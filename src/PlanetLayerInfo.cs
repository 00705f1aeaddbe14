/// <summary>
/// Carries what is known about one layer, filled in stages: PlanetArea sets area numbers and
/// counts, PlanetRegion adds region fields and the tile type, and PlanetTimeline adds hp, money,
/// fossils and core samples. Reset returns every field to its default so one instance can be
/// reused.
/// </summary>
public class PlanetLayerInfo {

	public int planetRegionNumber;
	public int planetAreaNumber;
	public int regionAreaNumber;
	public int planetObsidianAreaNumber;
	public int planetCoreSampleAreaNumber;
	public int layerNumberInArea;
	public int layerTileTypeId;

	public int planetAreaNumNormalLayers;
	public int planetAreaNumObsidianLayers;
	public int planetAreaNumCoreSampleLayers;

	public int planetRegionNumNormalAreas;
	public int planetNumRegions;

	public double difficulty;
	public double hp;
	public double hpRawValue;
	public double hpRawValueNoMultipliers;
	public double money;
	public double moneyRawValue;
	public double moneyRawValueNoMultipliers;
	public double fossils;
	public double coreSamples;

	public bool isObsidian;
	public bool isCoreSample;

	public PlanetLayerInfo() {
		Reset();
	}

	public void Reset() {
		planetRegionNumber = 0;
		// -1 marks a number that does not apply to this layer's kind, because
		// PlanetArea.GetLayerInfo sets only the numbers matching the area's kind.
		planetAreaNumber = -1;
		regionAreaNumber = -1;
		planetObsidianAreaNumber = -1;
		planetCoreSampleAreaNumber = -1;
		layerNumberInArea = 0;
		layerTileTypeId = -1;

		planetAreaNumNormalLayers = 0;
		planetAreaNumObsidianLayers = 0;
		planetAreaNumCoreSampleLayers = 0;

		planetRegionNumNormalAreas = 0;
		planetNumRegions = 0;

		difficulty = 0;
		hp = 0;
		hpRawValue = 0;
		hpRawValueNoMultipliers = 0;
		money = 0;
		moneyRawValue = 0;
		moneyRawValueNoMultipliers = 0;
		fossils = 0;
		coreSamples = 0;

		isObsidian = false;
		isCoreSample = false;
	}


	/// <summary>
	/// Obsidian and core-sample layers keep regionAreaNumber at -1, so only layer 0 of a region's
	/// first normal area counts.
	/// </summary>
	public bool isFirstLayerInRegion { get { return layerNumberInArea==0 && regionAreaNumber==0; } }
	public bool isFirstLayerInArea { get { return layerNumberInArea == 0; } }
	/// <summary>
	/// With 10 normal layers the final layer is number 9. Obsidian and core-sample areas have 0
	/// normal layers, giving a target of -1, so they never match.
	/// </summary>
	public bool isFinalLayerInArea { get { return layerNumberInArea == (planetAreaNumNormalLayers - 1); } }






	public int planetAreaTotalNumLayers { get { return planetAreaNumNormalLayers + planetAreaNumObsidianLayers + planetAreaNumCoreSampleLayers; } }

}
