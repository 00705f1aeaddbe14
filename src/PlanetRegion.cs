/*
 * Groups an ordered list of areas that share one list of normal tile types plus fixed obsidian and
 * core-sample tile ids. Areas are appended through the Add methods, and SetStartIndex then anchors
 * the region at a global layer index. The lookup methods scan the areas in order, turning a global
 * index into an area and a local index before delegating to PlanetArea.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlanetRegion {

	public List<PlanetArea> areas;
	public int startIndex;
	public int obsidianLayerTypeId;
	public int coreSampleLayerTypeId;

	private int mPlanetRegionNumber;
	private List<int> mTileTypeIds;
	private int mNumNormalAreas;
	private int mNumObsidianAreas;
	private int mNumCoreSampleAreas;

	public PlanetRegion( List<int> tileTypeIds, DefPlanet planetDef ) {
		mTileTypeIds = tileTypeIds;
		areas = new List<PlanetArea>();
		obsidianLayerTypeId = planetDef.obsidianTileId;
		coreSampleLayerTypeId = planetDef.coreSampleTileId;
	}





	/// <summary>
	/// Each repetition builds a separate area with its own random tile draws, so the order of Add
	/// calls shapes the sequence taken from the generator.
	/// </summary>
	public void AddNormalArea( int numNormalLayers, int numRepetitions, RandomNumberGenerator randomGenerator ) {
		for( int i=0; i<numRepetitions; i++ ) {
			PlanetArea planetArea = new PlanetArea( numNormalLayers, 0, 0, mTileTypeIds, randomGenerator );
			areas.Add( planetArea );
			mNumNormalAreas++;
		}
	}

	public void AddObsidianArea( int numObsidianLayers, int numRepetitions ) {
		for( int i=0; i<numRepetitions; i++ ) {
			PlanetArea planetArea = new PlanetArea( 0, numObsidianLayers, 0 );
			areas.Add( planetArea );
			mNumObsidianAreas++;
		}
	}

	public void AddCoreSampleArea( int numCoreSampleLayers ) {
		PlanetArea planetArea = new PlanetArea( 0, 0, numCoreSampleLayers );
		areas.Add( planetArea );
		mNumCoreSampleAreas++;
	}


	public void SetPlanetRegionNumber( int planetRegionNumber ) {
		mPlanetRegionNumber = planetRegionNumber;
	}




	public int numNormalAreas { get { return mNumNormalAreas; } }
	public int numLayers {
		get {
			int numLayers = 0;
			for( int i=0; i<areas.Count; i++ ) {
				numLayers += areas[i].numLayers;
			}
			return numLayers;
		}
	}


	/// <summary>
	/// Must run after all areas are added and before any lookup, since both lookups count from
	/// startIndex. For example, a start of 100 with areas of 10, 10 and 1 layers places those areas
	/// at 100, 110 and 120.
	/// </summary>
	public void SetStartIndex( int layerStartIndex ) {
		startIndex = layerStartIndex;
		for( int i=0; i<areas.Count; i++ ) {
			PlanetArea planetArea = areas[i];
			planetArea.SetStartIndex( layerStartIndex );
			layerStartIndex = layerStartIndex + planetArea.numLayers;
		}
	}


	public int GetTileTypeIdForLayer( int layerIndex ) {
		int index = this.startIndex;
		for( int i=0; i<areas.Count; i++ ) {
			PlanetArea planetArea = areas[i];
			// The first area whose end lies past the index holds it. With startIndex 100 and areas
			// of 10 and 1 layers, layer 110 falls in the second area at local index 0.
			if( layerIndex < (index+planetArea.numLayers) ) {
				if( planetArea.IsNormalTile(layerIndex,layerIndex-index) ) {
					return planetArea.GetTileTypeIdForLayer( layerIndex-index );
				} else if( planetArea.isObsidianLayer ) {
					return obsidianLayerTypeId;
				} else if( planetArea.isCoreSampleLayer ) {
					return coreSampleLayerTypeId;
				}
			}
			index = index + planetArea.numLayers;
		}
		// Reached when the index is at or past the region's last layer; -1 serves as the not-found
		// result.
		Debug.LogError("PlanetRegion.GetTileTypeForLayer could not find a planet area containing layer with index "+layerIndex);
		return -1;
	}

	public void GetLayerInfo( int layerIndex, ref PlanetLayerInfo planetLayerInfo ) {
		int index = this.startIndex;
		for( int i=0; i<areas.Count; i++ ) {
			PlanetArea planetArea = areas[i];
			if( layerIndex < (index+planetArea.numLayers) ) {

				planetArea.GetLayerInfo( layerIndex, layerIndex-index, ref planetLayerInfo );

				planetLayerInfo.planetRegionNumber = mPlanetRegionNumber;
				planetLayerInfo.planetRegionNumNormalAreas = numNormalAreas;

				if( planetArea.isObsidianLayer ) {
					// Replaces the -1 the area left behind, since obsidian and core-sample tile
					// ids come from the planet definition, not from the area.
					planetLayerInfo.layerTileTypeId = obsidianLayerTypeId;
				} else if( planetArea.isCoreSampleLayer ) {
					planetLayerInfo.layerTileTypeId = coreSampleLayerTypeId;
				}

				return;
			}
			index = index + planetArea.numLayers;
		}
		Debug.LogError("PlanetRegion.GetLayerInfo could not find a planet region containing layer with index "+layerIndex );
	}



}
