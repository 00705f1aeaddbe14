/*
 * Follows prestige across the scene reload: the planet completed with strong diggers, the
 * core-sample comic shown on the first completion, the extra pending fossils of a second run, and
 * the lists rebuilt from the reset save. DigWithDrills grants money, levels digger 4, spends the
 * rest and ticks, so digging is the only income. Prestige is taken by clicking Yes in the details
 * popup, which loads SceneClickGame again and destroys the old ClickGame along with the lists
 * created in the scene.
 */
using System.Linq;
using UnityEngine.SceneManagement;
using Xunit;

public class PrestigeTests : GameTest
{
	static PopupManager Popups { get { return Singleton<PopupManager>.Instance; } }

	static PopupPrestigeDetails ShowPrestigeDetails()
	{
		return Popups.ShowPopupOnStack<PopupPrestigeDetails>(new PopupDataBase());
	}

	/// <summary>Digger 4 at level 400 clears a layer a frame.</summary>
	static void DigWithDrills(float seconds)
	{
		Data.AddMoney(1e30);
		Data.LevelUpDigger(Singleton<DefDataManager>.Instance.GetDiggerDef(4), 400);
		// Spending the rest of the grant leaves the balance at zero.
		Data.SpendMoney(Data.curMoney);
		Frames(seconds);
	}

	static string[] DiggerNames(DiggersScrollingList list)
	{
		return list.GetComponentsInChildren<DiggerListItem>().Select(r => r.nameLabel.text).ToArray();
	}

	[Fact]
	public void DiggingThePlanetShowsTheCoreSampleComicOnTheFirstCompletionOnly()
	{
		StartGame();
		BottomListsTabButtonHeros tab = Helpers.CreateInstance<BottomListsTabButtonHeros>("BottomListsTabButtonHeros", null);
		// 6.5 s is 390 ticks, short of the 415 layers, so the planet is not yet complete.
		DigWithDrills(6.5f);
		Assert.True(Game.curLayerId < Game.planetTimeline.numDiggableLayers - 1);
		Assert.Equal(0, Popups.numPopupsOnStack);

		// One more second finishes the planet, and only the comic is on the popup stack.
		Frames(1);
		Assert.Equal(1, Data.activePlanetData.numTimesCompleted);
		Assert.IsType<PopupCoreSampleComic>(Popups.topPopup);
		Assert.Equal(1, Popups.numPopupsOnStack);
		Assert.Equal(32d, Data.curPendingPrestigeFossils);
		Assert.True(tab.notifierGameObject.activeSelf);
		Assert.Equal("!", tab.notifierValueLabel.text);

		// The comic is dismissed and the prestige taken, so the second run starts from layer 0.
		Popups.DismissPopup();
		ShowPrestigeDetails().yesButton.SimulateClick();
		DigWithDrills(7.5f);
		Assert.Equal(2, Data.activePlanetData.numTimesCompleted);
		// The second completion shows no comic.
		Assert.Equal(0, Popups.numPopupsOnStack);
		// The core sample layer pays twice its fossils instead, raised 15% by the obsidian achievement: 32 + 2 x 4 x 1.15.
		Assert.Equal(41.2, Data.curPendingPrestigeFossils, 6);
	}

	[Fact]
	public void PrestigeReloadsTheSceneWhoseListsStartFromTheResetSave()
	{
		StartGame();
		DiggersScrollingList diggers = Helpers.CreateInstance<DiggersScrollingList>("DiggersScrollingList", null);
		ArtifactsScrollingList artifacts = Helpers.CreateInstance<ArtifactsScrollingList>("ArtifactsScrollingList", null);
		Data.AddMoney(100);
		Frames(0.1f);
		// Buying the first two diggers brings Drill Cart into the list.
		diggers.GetComponentsInChildren<DiggerListItem>()[0].levelUpButtonUiItem.SimulateClick();
		diggers.GetComponentsInChildren<DiggerListItem>()[1].levelUpButtonUiItem.SimulateClick();
		Assert.Equal(new[] { "Shovel Squad", "Pick Crew", "Drill Cart" }, DiggerNames(diggers));
		// Before any prestige, the artifacts tutorial's buy button is disabled.
		Assert.True(artifacts.GetComponentInChildren<BuyArtifactsTutorialListItem>().buyArtifactsUpDownDisabledButton.disabled);
		Data.AddPendingPrestigeFossils(25);
		ClickGame game = Game;

		ShowPrestigeDetails().noButton.SimulateClick();
		Assert.Same(game, Game);
		// A destroyed Unity object compares equal to null, so this shows that No left the list
		// alive.
		Assert.True(diggers != null);

		ShowPrestigeDetails().yesButton.SimulateClick();
		Assert.Equal("SceneClickGame", SceneManager.GetActiveScene().name);
		// The reload destroyed the old game and both lists.
		Assert.True(game == null && diggers == null && artifacts == null);
		Assert.Equal(25, Data.curFossils);

		diggers = Helpers.CreateInstance<DiggersScrollingList>("DiggersScrollingList", null);
		artifacts = Helpers.CreateInstance<ArtifactsScrollingList>("ArtifactsScrollingList", null);
		Frames(0.1f);
		// After the reset only the first digger is listed again, and the 25 fossils enable the
		// artifact button.
		Assert.Equal(new[] { "Shovel Squad" }, DiggerNames(diggers));
		Assert.False(artifacts.GetComponentInChildren<BuyArtifactsTutorialListItem>().buyArtifactsUpDownDisabledButton.disabled);
		Assert.Equal(0, Game.curLayerId);
		Assert.Equal(50, Game.curLayerHp);
	}
}
