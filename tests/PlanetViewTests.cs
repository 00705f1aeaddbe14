/*
 * Checks what the planet scene draws: the isometric ground floor and the stack of block rows under
 * it, the digger figures placed when diggers are first bought, and the earthworm that comes by on
 * a timer. AssertGroundShows compares the floor tiles and each block row against the planet
 * timeline's tile names, with row layer ids counting up from the current layer. Tests move the
 * game on by ticking frames or by setting curLayerId in the save directly, and restart the engine
 * to check that state is rebuilt from the save.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlanetViewTests : GameTest
{
	static void AssertGroundShows(int layerId, string tileName)
	{
		IsoTileFloor floor = Game.GetComponentInChildren<IsoTileFloor>();
		IsoTileBlockLayer[] rows = Game.GetComponentsInChildren<IsoTileBlockLayer>();
		// The floor uses the tile's top sprites, with the top-left variant on the left edge.
		Assert.All(floor.normalTiles, s => Assert.Equal(tileName + "_top", s.spriteName));
		Assert.All(floor.leftTiles, s => Assert.Equal(tileName + "_top_left", s.spriteName));
		Assert.Equal(tileName, rows[0].tileSpriteName);
		for (int i = 0; i < rows.Length; i++) {
			// Row i shows layer layerId + i, so the rows run downward from the current layer.
			Assert.Equal(layerId + i, rows[i].layerId);
			Assert.Equal(Game.planetTimeline.GetTileSpriteNameForLayer(layerId + i), rows[i].tileSpriteName);
			Assert.True(rows[i].transform.position.y < floor.transform.position.y);
		}
	}

	[Fact]
	public void GroundShowsTheCurrentLayerAndTheOnesBelowAndMovesOnAsLayersClear()
	{
		StartGame();
		Assert.True(Game.GetComponentsInChildren<IsoTileBlockLayer>().Length > 1);
		AssertGroundShows(0, Game.planetTimeline.GetTileSpriteNameForLayer(0));

		// Diggers strong enough to clear a layer a frame.
		Data.AddMoney(1e30);
		Data.LevelUpDigger(Singleton<DefDataManager>.Instance.GetDiggerDef(0), 500);
		// At digger 0 level 500 a single tick clears layer 0.
		Engine.Tick(1f / 60f);
		Assert.Equal(1, Game.curLayerId);
		AssertGroundShows(1, Game.planetTimeline.GetTileSpriteNameForLayer(1));

		// Layer 40 is the first obsidian one (tile 6), 414 the first core sample (tile 7).
		Data.gameSave.curLayerId = 39;
		Engine.Tick(1f / 60f);
		AssertGroundShows(40, "planet_0_isotile_06");
		Data.gameSave.curLayerId = 413;
		Engine.Tick(1f / 60f);
		AssertGroundShows(414, "planet_0_isotile_07");
	}

	[Fact]
	public void BuyingAFirstDiggerLevelPutsItsDiggerOnTheGroundAndTheNextStartRebuildsThem()
	{
		StartGame();
		DiggersScrollingList list = Helpers.CreateInstance<DiggersScrollingList>("DiggersScrollingList", Game.transform);
		// 5 is enough for the first level of the top row.
		Data.AddMoney(5);
		Frames(0.1f);
		list.GetComponentInChildren<DiggerListItem>().levelUpButtonUiItem.SimulateClick();
		// The first level of a digger puts one figure on the ground.
		Assert.Single(Game.GetComponentsInChildren<Digger>());

		// Pick Crew costs 60: refused with none.
		DiggerListItem pickCrew = list.GetComponentsInChildren<DiggerListItem>().Single(r => r.diggerDefId == 1);
		pickCrew.levelUpButtonUiItem.SimulateClick();
		Assert.Single(Game.GetComponentsInChildren<Digger>());
		Data.AddMoney(60);
		// The frames let the row notice the new money before the click.
		Frames(0.1f);
		pickCrew.levelUpButtonUiItem.SimulateClick();
		Digger[] diggers = Game.GetComponentsInChildren<Digger>();
		Assert.Equal(2, diggers.Length);
		// The two diggers stand at different x.
		Assert.NotEqual(diggers[0].transform.position.x, diggers[1].transform.position.x);
		// The sorting order is screen height minus y, so a figure lower on screen gets a higher
		// order and is drawn in front.
		Assert.All(diggers, d => Assert.Equal((int)(Helpers.ScreenExtentsHeight - d.transform.position.y), d.sortingOrder));

		// Quit saves, and the next start rebuilds one figure for each owned digger.
		Application.Quit();
		Engine.Reset();
		StartGame();
		Assert.Equal(2, Game.GetComponentsInChildren<Digger>().Length);
	}

	static Earthworm WaitForWorm()
	{
		// No worm may be present before the wait, so each call sees a fresh arrival.
		Assert.Null(Game.GetComponentInChildren<Earthworm>());
		Frames(Constants.SECONDS_BETWEEN_EARTHWORMS);
		Earthworm worm = Game.GetComponentInChildren<Earthworm>();
		Assert.NotNull(worm);
		return worm;
	}

	[Fact]
	public void AWormComesWithinTheIntervalPaysCoinsOrDiamondsWhenClickedAndGoesBackWhenLeftAlone()
	{
		StartGame();
		Earthworm worm = WaitForWorm();
		Assert.True(worm.fingerPointerSprite.gameObject.activeSelf);
		// The expected pay is the layer's raw money without the obsidian and last-in-area
		// multipliers, rounded and at least 1.
		double coins = System.Math.Max(1, System.Math.Round(Game.dirtLayerLogic.moneyRawValueNoObsidianOrFinalLayerInAreaMultipliers));
		worm.uiItem.SimulateClick();
		// 1.2 s lets the click's pay-out finish.
		Frames(1.2f);
		Assert.Equal(coins, Data.curMoney);
		Assert.Equal(1, Data.ReadStat(GameStatType.EARTHWORMS_CLICKED));

		// With the artifact (5, one diamond a level) the next worm drops diamonds; no finger now.
		DefArtifact artifact = Singleton<DefDataManager>.Instance.GetArtifactDefs()[5];
		artifact.artifactData.unlocked = true;
		artifact.artifactData.level = 3;
		int diamonds = Data.curDiamonds;
		// The same worm object is reused.
		Assert.Same(worm, WaitForWorm());
		Assert.False(worm.fingerPointerSprite.gameObject.activeSelf);
		worm.uiItem.SimulateClick();
		Frames(1.2f);
		Assert.Equal(diamonds + 3, Data.curDiamonds);
		Assert.Equal(2, Data.ReadStat(GameStatType.EARTHWORMS_CLICKED));

		// Left alone: 1 s up, 5 s idle, 1 s down; then a later one.
		WaitForWorm();
		// 7.1 s covers the 1 + 5 + 1 = 7 s, after which the worm is inactive.
		Frames(7.1f);
		Assert.False(worm.gameObject.activeSelf);
		WaitForWorm();
		// The unclicked worm leaves the count at 2.
		Assert.Equal(2, Data.ReadStat(GameStatType.EARTHWORMS_CLICKED));
	}
}
