/*
 * Models one slice of planet depth that holds one kind of layer: normal block, obsidian or core
 * sample. The constructor fixes the layer counts and, for normal areas, draws one tile type per
 * layer. Setters store the area's numbering. GetLayerInfo then copies counts, numbering,
 * difficulty and tile type into a PlanetLayerInfo owned by the caller. Indices it receives are
 * local to the area, running from 0 to numLayers - 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlanetArea {

	private int mPlanetAreaNumber; // global depth index
	private int mRegionAreaNumber; 	// area depth index within a planet region
	/// <summary>
	/// Used instead of mPlanetAreaNumber when the area is obsidian or core sample; GetLayerInfo
	/// copies only the number that matches the area's kind.
	/// </summary>
	private int mPlanetObsidianAreaNumber;
	private int mPlanetCoreSampleAreaNumber;
	private int mNumNormalBlockLayers;
	private int mNumObsidianLayers;
	private int mNumCoreSampleLayers;
	private List<int> mTileTypeIds;

	public double difficulty;

	public PlanetArea( int numNormalBlockLayers, int numObsidianLayers, int numCoreSampleLayers, List<int> areaTileTypeIds = null, RandomNumberGenerator randomGenerator = null ) {

		int numLayers = numNormalBlockLayers + numObsidianLayers + numCoreSampleLayers;
		// A count equal to the total means it is the only non-zero count, so this check trips only
		// when kinds are mixed: counts of 10, 1 and 0 give 10 < 11. It logs the error and carries
		// on without throwing.
		if( numNormalBlockLayers > 0 && numNormalBlockLayers < numLayers ||
		    numObsidianLayers > 0 && numObsidianLayers < numLayers ||
			numCoreSampleLayers > 0 && numCoreSampleLayers < numLayers ) {
			Debug.LogError("PlanetArea constructor - specified non-zero values for more than one of numNormalBlockLayers, numObsidianLayers, numCoreSampleLayers - this is not allowed, you can only set one of these to non-zero!");
		
		}

		mNumNormalBlockLayers = numNormalBlockLayers;
		mNumObsidianLayers = numObsidianLayers;
		mNumCoreSampleLayers = numCoreSampleLayers;

		// initialize layer tile types
		if( mNumNormalBlockLayers > 0 ) {
			mTileTypeIds = new List<int>( mNumNormalBlockLayers );
			for( int i=0; i<mNumNormalBlockLayers; i++ ) {
				// Both optional arguments must be supplied whenever numNormalBlockLayers is
				// positive, because both are dereferenced here. Each layer gets its own draw.
				mTileTypeIds.Add( areaTileTypeIds[ randomGenerator.RandomIntFromRange( 0, areaTileTypeIds.Count ) ] );
			}
		}
	}

	public int numLayers { get { return mNumNormalBlockLayers + mNumObsidianLayers + mNumCoreSampleLayers; } }
	public bool isObsidianLayer { get { return mNumObsidianLayers > 0; } }
	public bool isCoreSampleLayer { get { return mNumCoreSampleLayers > 0; } }


	public void SetStartIndex( int startIndex ) {
	}



	public void SetPlanetAreaNumber( int planetAreaNumber ) {
		mPlanetAreaNumber = planetAreaNumber;
	}

	public void SetRegionAreaNumber( int regionAreaNumber ) {
		mRegionAreaNumber = regionAreaNumber;
	}

	public void SetPlanetObsidianAreaNumber( int planetObsidianAreaNumber ) {
		mPlanetObsidianAreaNumber = planetObsidianAreaNumber;
	}

	public void SetPlanetCoreSampleAreaNumber( int planetCoreSampleAreaNumber ) {
		mPlanetCoreSampleAreaNumber = planetCoreSampleAreaNumber;
	}





	public bool IsNormalTile( int layerIndex, int layerIndexInArea ) {
		if( layerIndexInArea >= numLayers ) {
			Debug.LogError("PlanetArea.IsNormalTile invalid layer index: "+layerIndexInArea );
		}
		// Gives the same answer for every layer in the area: true exactly when the area is a
		// normal one. An out-of-range index is logged, not rejected.
		return mNumNormalBlockLayers > 0;
	}


	public void GetLayerInfo( int layerIndex, int layerIndexInArea, ref PlanetLayerInfo planetLayerInfo ) {

		// Clearing first matters because callers reuse one instance across many layers, as
		// PlanetTimeline's loops do. Without it, fossils or numbers from a previous layer would
		// carry over.
		planetLayerInfo.Reset();
		if( layerIndexInArea >= numLayers ) {
			Debug.LogError("PlanetArea.GetLayerInfo invalid layer index: "+layerIndexInArea );
		}

		if( isObsidianLayer ) {
			planetLayerInfo.isObsidian = true;
		} else if( isCoreSampleLayer ) {
			planetLayerInfo.isCoreSample = true;
		} else {
		}
		planetLayerInfo.difficulty = difficulty;

		// planet
		if( planetLayerInfo.isObsidian ) {
			planetLayerInfo.planetObsidianAreaNumber = mPlanetObsidianAreaNumber;
		} else if( planetLayerInfo.isCoreSample ) {
			planetLayerInfo.planetCoreSampleAreaNumber = mPlanetCoreSampleAreaNumber;
		} else {
			planetLayerInfo.planetAreaNumber = mPlanetAreaNumber;
			planetLayerInfo.regionAreaNumber = mRegionAreaNumber;
		}

		planetLayerInfo.layerNumberInArea = layerIndexInArea;
		planetLayerInfo.planetAreaNumNormalLayers = this.mNumNormalBlockLayers;
		planetLayerInfo.planetAreaNumObsidianLayers = this.mNumObsidianLayers;
		planetLayerInfo.planetAreaNumCoreSampleLayers = this.mNumCoreSampleLayers;

		if( !isObsidianLayer && !isCoreSampleLayer ) {
			// Only normal areas have a tile list. For obsidian and core-sample areas this field
			// stays at the -1 left by Reset, and PlanetRegion.GetLayerInfo fills it in.
			planetLayerInfo.layerTileTypeId = mTileTypeIds[layerIndexInArea];
		}

	}

	public int GetTileTypeIdForLayer( int layerIndexInArea ) {
		return mTileTypeIds[ layerIndexInArea ];
	}

}
