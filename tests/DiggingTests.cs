/*
 * Checks the digging loop of the first planet: the layer table's hp, money, fossil and core-sample
 * values for each kind of layer, a tap on the dirt, a layer cleared by diggers, and the whole
 * planet dug out. Each test starts the game through StartGame and then drives it with simulated
 * clicks or with Frames, which ticks the engine 60 times a second. LevelDigger supplies idle
 * damage, and afterwards the balance is zero, so any money seen later comes only from digging.
 */
using Xunit;

public class DiggingTests : GameTest
{
	static DefDataManager Defs { get { return Singleton<DefDataManager>.Instance; } }

	static void LevelDigger(int defId, int levels)
	{
		// The huge grant pays for any number of levels, and spending the whole balance afterwards
		// brings curMoney back to zero.
		Data.AddMoney(1e30);
		Data.LevelUpDigger(Defs.GetDiggerDef(defId), levels);
		Data.SpendMoney(Data.curMoney);
	}

	// Terra Nova: 2 regions of 5 x (4 normal areas of 10 layers + 1 obsidian) + 2 obsidian, then 10
	// core-sample layers; difficulty 1 at the top, one step an area.
	[Theory]
	[InlineData(0, 50, 1, 0, 0, "planet_0_isotile_0")]        // normal, difficulty 1: 50 hp
	[InlineData(9, 250, 5, 0, 0, "planet_0_isotile_0")]       // last of its area: 5x hp and money
	[InlineData(329, 471222, 248, 3, 0, "planet_0_isotile_06")] // obsidian, difficulty 42: 15x
	[InlineData(414, 68491548, 0, 0, 1, "planet_0_isotile_07")] // first core sample, difficulty 55: 375x
	public void LayerInfoFollowsTheLayerKind(int layer, double hp, double money, double fossils, double coreSamples, string tilePrefix)
	{
		StartGame();
		PlanetLayerInfo info = new PlanetLayerInfo();
		// GetLayerInfo fills the struct passed by ref rather than returning one.
		Game.planetTimeline.GetLayerInfo(layer, ref info);

		Assert.Equal(new[] { hp, money, fossils, coreSamples }, new[] { info.hp, info.money, info.fossils, info.coreSamples });
		Assert.StartsWith(tilePrefix, Game.planetTimeline.GetTileSpriteNameForLayer(layer));
		// Following the layer plan above, 2 x (5 x 41 + 2) = 414 layers come before the first core
		// sample at index 414, so a count of 415 makes that first core-sample layer the last
		// diggable one.
		Assert.Equal(415, Game.planetTimeline.numDiggableLayers);
	}

	[Fact]
	public void ATapDealsTheHeroesClickDamageAndPlaysTheDig()
	{
		StartGame();
		Data.GetHeroData(0).level = 2;
		Data.AddFossils(10);  // 10 fossils x 10% each: hero damage x2

		Game.dirtUiItem.SimulateClick();

		// The first layer has 50 hp, and a level-2 hero hits for 10, doubled by the fossils, so
		// one tap leaves 30.
		Assert.Equal(50 - 10 * 2, Game.curLayerHp);
		Assert.Equal(1d, Data.ReadStat(GameStatType.TAPS));
		Assert.Equal(1d, Data.ReadStat(GameStatType.CUR_GAME_TAPS));
		Assert.Equal(HeroAnimationType.Dig, Game.GetComponentInChildren<Hero>().GetComponent<SkeletonAnimation>().AnimationName);
	}

	[Fact]
	public void AClearedLayerPaysAndTheNextBegins()
	{
		StartGame();
		double paid = 0;
		PlayerDataManager.MoneyModified onMoney = (total, delta) => paid += delta;
		PlayerDataManager.OnMoneyModified += onMoney;
		LevelDigger(0, 1);  // 10 DPS against 50 hp
		// The grant and the spend inside LevelDigger also raise OnMoneyModified, so the tally is
		// cleared before timing starts.
		paid = 0;

		// 5.5 s is 330 ticks: at 10 DPS the 50-hp layer falls at about 5 s, and the rest is too
		// short to clear layer 1 as well.
		Frames(5.5f);
		// The event is static, so the handler is removed to keep it from outliving this test.
		PlayerDataManager.OnMoneyModified -= onMoney;

		Assert.Equal(1, Game.curLayerId);
		Assert.Equal(1d, paid);
		Assert.Equal(1d, Data.curMoney);
		Assert.Equal(1d, Data.ReadStat(GameStatType.TOTAL_GROUND_LAYERS_DESTROYED));
		Assert.Equal(1d, Data.ReadStat(GameStatType.CUR_GAME_NORMAL_GROUND_LAYERS_DESTROYED));
		Assert.Equal(1, Game.dirtLayerLogic.layerInfo.layerNumberInArea);
	}

	[Fact]
	public void DiggingPastTheLastDiggableLayerCompletesThePlanet()
	{
		StartGame();
		DefPlanet completed = null;
		ClickGame.PlanetCompleted onCompleted = planetDef => completed = planetDef;
		ClickGame.OnPlanetCompleted += onCompleted;
		// Like the other leveling helpers, this leaves the balance at zero.
		LevelDigger(4, 400);  // a layer a frame

		// 7.5 s is 450 ticks, enough for the 415 diggable layers at one a frame.
		Frames(7.5f);
		ClickGame.OnPlanetCompleted -= onCompleted;

		Assert.Same(Data.activePlanetDef, completed);
		Assert.Equal(415, Game.curLayerId);
		Assert.True(Data.activePlanetData.currentlyComplete);
		Assert.Equal(1, Data.activePlanetData.numTimesCompleted);
		Assert.Equal(14d, Data.ReadStat(GameStatType.TOTAL_OBSIDIAN_LAYERS_DESTROYED));
		Assert.Equal(32d, Data.curPendingPrestigeFossils);
		Assert.Equal(32d, Data.ReadStat(GameStatType.MAX_PENDING_FOSSILS));
	}
}
