using System.Collections.Generic;

/// <summary>
/// One region of a planet: the tile types its normal layers draw from.
/// </summary>
[System.Serializable]
public class DefPlanetRegion : DefBase
{
	public int defId { get; private set; }
	public int planetDefId { get; private set; }
	public List<int> isoTileIds { get; private set; }
}
