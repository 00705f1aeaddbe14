/*
 * Builds one planet's whole layer layout from its definition and turns a global layer index into
 * gameplay values. The constructor creates a sprite name per tile type, adds regions of normal,
 * obsidian and core-sample areas to a Planet, and then finalizes it. GetLayerInfo asks the Planet
 * for a layer's structure and difficulty, then derives hp, money, fossils and core samples from
 * difficulty and the player's multipliers. Hp and money both grow exponentially, changing rate
 * past a difficulty cutoff.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


// PlanetRegion
// PlanetArea
// - PlanetLayer


// These values should apply to all planets:
public class PlanetTimeline {

	/// <summary>
	/// Also used as the layer count of every normal area the constructor adds.
	/// </summary>
	private const int NUM_CORE_SAMPLE_LAYERS = 10;
	private const double OBSIDIAN_HP_MULTIPLIER = 15;
	private const double CORE_SAMPLE_HP_MULTIPLIER = 375;
	private const double FOSSILS_FOR_DIFFICULTY_1 = 1;
	private const double FOSSILS_FOR_DIFFICULTY_1000 = 1000000;
	private const double FINAL_NORMAL_LAYER_IN_AREA_HP_MULTIPLIER = 5;

	/// <summary>
	/// Marks where HpForDifficulty and the money formula switch growth rates. Both stay continuous
	/// because the second branch starts from the first branch's value at 20.
	/// </summary>
	private const double INITIAL_DIFFICULTY_CUTOFF = 20;
	/// <summary>
	/// The base hp at difficulty 1.
	/// </summary>
	private const double INITIAL_DIFFICULTY_CUTOFF_FOSSILS = 50;

	private List<PlanetRegion> mPlanetRegions;
	private List<string> mRegionTileSpriteNames;
	private DefPlanet mPlanetDef;
	private Planet mPlanet;

	public PlanetTimeline( DefPlanet planetDef ) {

		mPlanetDef = planetDef;

		mPlanet = new Planet( planetDef );

		mRegionTileSpriteNames = new List<string>();
		// Names are indexed by tile type id, so every id a layer can return must be below
		// numTileTypesIncludingObsidian; id 3 maps to the name ending in isotile_03.
		for( int i=0; i<mPlanetDef.numTileTypesIncludingObsidian; i++ ) {
			mRegionTileSpriteNames.Add( string.Format("planet_{0}_isotile_{1}", mPlanetDef.defId, i.ToString("00") ) );
		}


		// One generator serves every region in creation order, so the tile draws depend on the
		// seed and on the sequence of AddNormalArea calls.
		RandomNumberGenerator randomGenerator = new RandomNumberGenerator( planetDef.planetData.randomSeed );

		for( int i=0; i<mPlanetDef.numRegions; i++ ) {
			PlanetRegion region = new PlanetRegion( mPlanetDef.GetPlanetRegionDef(i).isoTileIds, mPlanetDef );
			// Each repeat adds normalAreasBeforeObsidianLayer ten-layer normal areas, then a
			// single obsidian layer. Two obsidian layers close each region, and the last region
			// also gets ten core-sample layers. With 2 repeats of 3 normal areas, a region has 2
			// times 31 plus 2, which is 64 layers.
			for( int j=0; j<mPlanetDef.numRepeatsInRegion; j++ ) {
				region.AddNormalArea( NUM_CORE_SAMPLE_LAYERS, mPlanetDef.normalAreasBeforeObsidianLayer, randomGenerator );
				region.AddObsidianArea( 1, 1 );
			}
			region.AddObsidianArea( 1, 2 );
			if( i==(mPlanetDef.numRegions-1) ) {
				region.AddCoreSampleArea( NUM_CORE_SAMPLE_LAYERS );
			}
			mPlanet.AddPlanetRegion( region );
		}

		mPlanet.FinalizePlanetInitialization( planetDef.minDifficulty );

	}


	public string GetTileSpriteNameForLayer( int layerIndex ) {
		return mRegionTileSpriteNames[ mPlanet.GetTileTypeIdForLayer(layerIndex) ];
	}


	public void GetLayerInfo( int layerIndex, ref PlanetLayerInfo planetLayerInfo ) {

		mPlanet.GetLayerInfo( layerIndex, ref planetLayerInfo );

		planetLayerInfo.hpRawValue = HpForDifficulty( planetLayerInfo.difficulty );
		planetLayerInfo.hpRawValueNoMultipliers = planetLayerInfo.hpRawValue;

		// Scales money by the same factor as hp for obsidian (15) and for final normal layers (5);
		// core samples set it to 0, giving no money.
		double difficultyAdjustment = 1;

		double moneyMultiplier = 1;

		if( planetLayerInfo.isObsidian ) {
			planetLayerInfo.hpRawValue = planetLayerInfo.hpRawValue * OBSIDIAN_HP_MULTIPLIER;
			difficultyAdjustment = OBSIDIAN_HP_MULTIPLIER;
			planetLayerInfo.hpRawValue *= Singleton<ClickGame>.Instance.player.obsidianLayerHpReduction;
			double newDifficulty = planetLayerInfo.difficulty/5.0;
			// Fossils depend on a fifth of difficulty. Up to difficulty 30 the base is 1; at
			// difficulty 60, (12 - 3) / 3 = 3, and 3^1.3 ≈ 4.17 gives a ceiling of 5.
			planetLayerInfo.fossils = System.Math.Ceiling( System.Math.Pow( System.Math.Max( 1, ((newDifficulty-3)/3.0) ), 1.3 ) );

			planetLayerInfo.fossils *= Singleton<ClickGame>.Instance.player.obsidianFossilsMultiplier;
			// Math.Round rounds halves to even by default, so adding 0.01 makes an exact .5 round
			// up: 2.5 becomes 3 instead of 2.
			planetLayerInfo.fossils = System.Math.Round( planetLayerInfo.fossils + 0.01 );
		} else if( planetLayerInfo.isCoreSample ) {
			planetLayerInfo.hpRawValue = planetLayerInfo.hpRawValue * CORE_SAMPLE_HP_MULTIPLIER;
			difficultyAdjustment = 0;
			// The first clear of the planet gives one core sample. Later clears give twice the
			// obsidian fossil amount, without a final rounding.
			if( Singleton<PlayerDataManager>.Instance.activePlanetData.numTimesCompleted == 0 ) {
				planetLayerInfo.coreSamples = 1;
			} else {
				double newDifficulty = planetLayerInfo.difficulty/5.0;
				planetLayerInfo.fossils = System.Math.Ceiling( System.Math.Pow( System.Math.Max( 1, ((newDifficulty-3)/3.0) ), 1.3 ) );
				planetLayerInfo.fossils *= Singleton<ClickGame>.Instance.player.obsidianFossilsMultiplier;
				planetLayerInfo.fossils = planetLayerInfo.fossils*2;
			}
		} else if( planetLayerInfo.isFinalLayerInArea ) {
			planetLayerInfo.hpRawValue = planetLayerInfo.hpRawValue * FINAL_NORMAL_LAYER_IN_AREA_HP_MULTIPLIER;
			difficultyAdjustment = FINAL_NORMAL_LAYER_IN_AREA_HP_MULTIPLIER;
		}

		planetLayerInfo.hp = System.Math.Round( planetLayerInfo.hpRawValue );


		// moneyValue is based on difficulty, NOTHING ELSE
		if( planetLayerInfo.difficulty <= INITIAL_DIFFICULTY_CUTOFF ) {
			// Difficulty 1 gives 1 and difficulty 20 gives 1.12^19 ≈ 8.61; beyond that, growth
			// slows to 3% per level.
			planetLayerInfo.moneyRawValueNoMultipliers = (moneyMultiplier * System.Math.Pow(1.12, planetLayerInfo.difficulty-1) );
		} else {
			planetLayerInfo.moneyRawValueNoMultipliers = (moneyMultiplier * (System.Math.Pow(1.12, 19) * System.Math.Pow(1.03, planetLayerInfo.difficulty-INITIAL_DIFFICULTY_CUTOFF) ) );
		}
		planetLayerInfo.moneyRawValue = planetLayerInfo.moneyRawValueNoMultipliers*difficultyAdjustment;
		planetLayerInfo.money = System.Math.Round( planetLayerInfo.moneyRawValue );
	}



	public PlanetRegion GetPlanetRegion( int regionIndex ) {
		return mPlanet.GetPlanetRegion( regionIndex );
	}


	public int numRegions { get { return mPlanetDef.numRegions; } }
	public int numLayers { get { return mPlanet.numLayers; } }
	/// <summary>
	/// Adding one back counts the first core-sample layer as diggable.
	/// </summary>
	public int numDiggableLayers { get { return mPlanet.numLayers - mPlanet.numCoreSampleLayers + 1; } }
	public int metersPerBlockRow { get { return mPlanet.metersPerBlockRow; } }



	public double HpForDifficulty( double difficulty ) {
		double baseHp = INITIAL_DIFFICULTY_CUTOFF_FOSSILS;
		if( difficulty <= INITIAL_DIFFICULTY_CUTOFF ) {
			// Difficulty 1 gives 50 hp and difficulty 20 about 1597; past 20, hp grows 14.5% per
			// level instead of 20%.
			return baseHp*System.Math.Pow(1.2, difficulty-1);
		}
		return baseHp*(System.Math.Pow(1.2, 19) * System.Math.Pow(1.145, difficulty - INITIAL_DIFFICULTY_CUTOFF ) );
	}



	private void DebugInfo() {

		PlanetLayerInfo planetLayerInfo = new PlanetLayerInfo();

		// first, all between 0 and 300
		for( int i=0; i<300; i++ ) {
			PrintLayerInfo( i, ref planetLayerInfo );
		}


		// then, all start of area
		for( int i=0; i<mPlanet.numLayers; i++ ) {
			GetLayerInfo( i, ref planetLayerInfo );
			if( planetLayerInfo.isFirstLayerInArea ) {
				PrintLayerInfo(i, ref planetLayerInfo);
			}
		}


		// every 25 till finished
		for( int i=1; i<System.Math.Floor(mPlanet.numLayers/25.0); i++ ) {
			PrintLayerInfo(i*25, ref planetLayerInfo );
		}

		for( int i=1; i<System.Math.Floor(mPlanet.numLayers/1000.0); i++ ) {
			PrintLayerInfo(i*1000, ref planetLayerInfo );
		}

		// dig all the way
		PrintLayerInfo(mPlanet.numLayers-NUM_CORE_SAMPLE_LAYERS, ref planetLayerInfo );

		DebugTotalTime(60f);
		DebugTotalTime(30f);
		DebugTotalTime(15f);
		DebugTotalTime(10f);
		DebugTotalTime(5f);
		DebugTotalTime(1f);

		double totalFossils = 0;
		int numObsidianLayers = 0;
		planetLayerInfo.Reset();

		for( int i=0; i<mPlanet.numLayers; i++ ) {
			GetLayerInfo( i, ref planetLayerInfo );
			if( planetLayerInfo.isObsidian ) {
				totalFossils = totalFossils + planetLayerInfo.fossils;
				numObsidianLayers++;
			}
		}

		DefHero heroDef = Singleton<DefDataManager>.Instance.GetHeroDef( 0 );
		for( int i=0; i<100; i++ ) {
			double clickDamage = heroDef.totalClickDamageAtLevel( i, true );

			double damagePerLevel = Helpers.CalculateDamageIncrease( 1, i, heroDef.baseDamage, heroDef.damageMultiplier );
			double cost = heroDef.costForLevel( i );
			double costPerDamage = cost / damagePerLevel;

		}

	}


	private void PrintLayerInfo( int layerId, ref PlanetLayerInfo planetLayerInfo ) {

		GetLayerInfo( layerId, ref planetLayerInfo );

		double layerHp = HpForDifficulty( planetLayerInfo.difficulty );

	}


	private void DebugTotalTime( float secondsPerRow ) {
	}

	private float DebugTotalHours( float secondsPerRow ) {
		float numBlockRows = mPlanet.metersToPlanetCore / mPlanet.metersPerBlockRow;
		// For example, 1000 block rows at 30 seconds each take 30000 seconds, about 8.33 hours;
		// DebugTotalDays also divides by 24.
		return (numBlockRows * secondsPerRow) / 60.0f / 60.0f;
	}

	private float DebugTotalDays( float secondsPerRow ) {
		float numBlockRows = mPlanet.metersToPlanetCore / mPlanet.metersPerBlockRow;
		return (numBlockRows * secondsPerRow) / 60.0f / 60.0f / 24.0f;
	}


}
