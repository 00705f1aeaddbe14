/*
 * Covers world objects after a game start: the earthworm's appear, idle and disappear timing, and
 * its click reward and reuse. It also checks the depth sorting of diggers and their extra sprites,
 * the tile sprites of floors and block layers, and that one planet sprite collection stays loaded
 * across a scene change. ShowEarthworm starts the game and places a new unparented worm at (100,
 * 300), so both worm tests begin from the same spot and timeline.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class WorldTests : GameTest
{
	static Earthworm ShowEarthworm()
	{
		StartGame();
		Earthworm worm = Helpers.CreateInstance<Earthworm>("Earthworm", null);
		worm.transform.position = new Vector3(100, 300, 0);
		return worm;
	}

	[Fact]
	public void EarthwormLeftAloneWithItsTutorialGoesBackAfterFiveSecondsOfIdle()
	{
		Earthworm worm = ShowEarthworm();
		SkeletonAnimation skeleton = worm.GetComponent<SkeletonAnimation>();
		Transform finger = worm.fingerPointerSprite.transform;
		Assert.Equal("appear", skeleton.AnimationName);

		// The finger waits 0.3 s, then moves 12 down in 0.4 s: half way 0.2 s later.
		worm.ShowTutorial(true);
		Frames(0.5f);
		Assert.True(finger.gameObject.activeSelf);
		// At 0.5 s the finger is 0.2 s into its 0.4 s move, so it sits 6 of its 12 units down.
		Assert.Equal(-6, finger.localPosition.y, 2);

		// Appear lasts 1 s, then 5 s of idle, then the 1 s disappear.
		Frames(5.4f);
		// At 5.9 s the worm is still idling; 0.2 s later, past the 6 s mark, it has begun to
		// disappear.
		Assert.Equal("idle", skeleton.AnimationName);
		Frames(0.2f);
		Assert.Equal("disappear", skeleton.AnimationName);
		Assert.True(worm.gameObject.activeSelf);
		Frames(1);
		// Once gone, the worm is deactivated rather than destroyed, and the finger is hidden and
		// reset; nothing counts as a click.
		Assert.False(worm.gameObject.activeSelf);
		Assert.False(finger.gameObject.activeSelf);
		Assert.Equal(0, finger.localPosition.y);
		Assert.Equal(0, Data.ReadStat(GameStatType.EARTHWORMS_CLICKED));
	}

	[Fact]
	public void EarthwormClickedDropsCoinsOrDiamondsATenthOfASecondLaterAndIsRecycled()
	{
		Earthworm worm = ShowEarthworm();
		Frames(2);
		// Expected coins are the layer's money value rounded, at least 1: a value of 0.4 would
		// round to 0 and become 1.
		double coins = System.Math.Max(1, System.Math.Round(Game.dirtLayerLogic.moneyRawValueNoObsidianOrFinalLayerInAreaMultipliers));
		// Two clicks in a row count as one: the stat rises to 1 and the coins arrive once.
		worm.uiItem.SimulateClick();
		worm.uiItem.SimulateClick();
		// Nothing is paid at 0.05 s; the coins have landed by 0.11 s.
		Engine.Tick(0.05f);
		Assert.Equal(0, Data.curMoney);
		Engine.Tick(0.06f);
		Assert.Equal(coins, Data.curMoney);
		Assert.Equal(1, Data.ReadStat(GameStatType.EARTHWORMS_CLICKED));
		Assert.Equal("disappear", worm.GetComponent<SkeletonAnimation>().AnimationName);
		Frames(1);
		Assert.False(worm.gameObject.activeSelf);

		// Reused: a diamond worm drops the EarthwormDiamondDropNumDiamonds stat (artifact 5: 1 a level).
		DefArtifact artifact = Singleton<DefDataManager>.Instance.GetArtifactDefs()[5];
		// Unlocking artifact 5 at level 3 makes the diamond drop 3.
		artifact.artifactData.unlocked = true;
		artifact.artifactData.level = 3;
		int diamonds = Data.curDiamonds;
		// Reactivating the deactivated worm reuses it, and a diamond worm adds no coins.
		worm.gameObject.SetActive(true);
		worm.SetDropDiamonds(true);
		worm.uiItem.SimulateClick();
		Frames(1.2f);
		Assert.Equal(diamonds + 3, Data.curDiamonds);
		Assert.Equal(coins, Data.curMoney);
		Assert.Equal(1, Data.gameSave.numEarthwormsDroppedDiamonds);
		Assert.Equal(2, Data.ReadStat(GameStatType.EARTHWORMS_CLICKED));
		Assert.False(worm.gameObject.activeSelf);
	}

	[Fact]
	public void DiggerAndItsExtraSpritesSortByTheirHeightAndIdle()
	{
		StartGame();
		// A digger whose art holds an extra sprite 20 below its origin.
		GameObject art = new GameObject("Digger");
		DiggerExtraSprite extra = Helpers.CreateInstance<DiggerExtraSprite>("DiggerExtraSprite", art.transform);
		extra.YSortMarker.transform.localPosition = new Vector3(0, -20, 0);
		art.AddComponent<SkeletonAnimation>();
		Digger digger = art.AddComponent<Digger>();
		digger.idLabel = new GameObject("idLabel").AddComponent<TMPro.TextMeshPro>();
		art.transform.position = new Vector3(50, 300, 0);
		Engine.Tick(1f / 60f);
		// At y 300 the marker 20 lower sits at 280, so one tick after creation the extra sprite
		// gets 667 minus 280, which is 387.
		Assert.Equal(387, extra.sprite.SortingOrder);

		art.transform.position = new Vector3(50, 200, 0);
		digger.Init(3);
		// UpdateExtraSpritesSortingOrder refreshes the extra sprite after the move, to 667 minus
		// its marker's 180.
		digger.UpdateExtraSpritesSortingOrder();

		// Screen height 1334 px at 2x is 667 units; order = 667 - y.
		Assert.Equal(467, digger.sortingOrder);
		Assert.Equal(487, extra.sprite.SortingOrder);
		// After Init(3) the id label is hidden, and the digger is idling within 2.5 s.
		Assert.False(digger.idLabel.gameObject.activeSelf);
		Frames(2.5f);
		Assert.Equal("idle", digger.GetComponent<SkeletonAnimation>().AnimationName);
	}

	[Fact]
	public void FloorAndBlockLayerShowThePlanetSpritesOfTheirTileNames()
	{
		StartGame();
		tk2dSpriteCollectionData planet = Singleton<SpriteCollectionManager>.Instance.GetSpriteCollection(SpriteCollectionType.Planet);
		string first = Game.planetTimeline.GetTileSpriteNameForLayer(0);
		string other = "planet_0_isotile_05";
		IsoTileFloor floor = Helpers.CreateInstance<IsoTileFloor>("IsoTileFloor", null);
		IsoTileBlockLayer layer = Helpers.CreateInstance<IsoTileBlockLayer>("IsoTileBlockLayer", null);
		layer.Init(null, planet);

		// Switching to another tile and back checks that each call rewrites every floor sprite and
		// block, so a later name fully replaces an earlier one.
		foreach (string name in new[] { first, other, first }) {
			floor.SetTileSprites(name);
			layer.UpdateLayer(7, name);
			// Floor tiles take the name plus a suffix per kind, while blocks use the planet sprite
			// of the bare name.
			Assert.All(floor.normalTiles, s => Assert.Equal(name + "_top", s.spriteName));
			Assert.All(floor.leftTiles, s => Assert.Equal(name + "_top_left", s.spriteName));
			Assert.All(floor.rightTiles, s => Assert.Equal(name + "_top_right", s.spriteName));
			Assert.All(floor.flatTiles, s => Assert.Equal(name + "_top_flat", s.spriteName));
			Assert.All(layer.blocks, s => Assert.Equal(planet.GetSpriteIdByName(name), s.spriteId));
			Assert.All(layer.blocks, s => Assert.Same(planet, s.Collection));
			Assert.Equal(name, layer.tileSpriteName);
		}
		// The layer keeps the id 7 passed on every UpdateLayer call.
		Assert.Equal(7, layer.layerId);
	}

	[Fact]
	public void ClickGameSceneLoadsTheActivePlanetCollectionOnce()
	{
		StartGame();
		SpriteCollectionManager manager = Singleton<SpriteCollectionManager>.Instance;
		tk2dSpriteCollectionData planet = manager.GetSpriteCollection(SpriteCollectionType.Planet);
		Assert.Equal("Planet0SpriteCollection", planet.spriteCollectionName);
		Assert.Equal("UiSpriteCollection", manager.GetSpriteCollection(SpriteCollectionType.Ui).spriteCollectionName);

		// Changing to the already active click-game scene keeps the same planet collection
		// instance and leaves exactly one copy of it under the manager.
		Singleton<SceneManagerFentatra>.Instance.ChangeScene("SceneClickGame", false);
		Frames(0.1f);
		Assert.Equal("SceneClickGame", SceneManager.GetActiveScene().name);
		Assert.Same(planet, manager.GetSpriteCollection(SpriteCollectionType.Planet));
		Assert.Single(manager.GetComponentsInChildren<tk2dSpriteCollectionData>(), c => c.spriteCollectionName == "Planet0SpriteCollection");
	}
}
