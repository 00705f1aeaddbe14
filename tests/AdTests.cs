/*
 * Drives the game's rewarded-ad paths through StartGame, simulated clicks and frame ticks, then
 * checks money, diamonds, stats, flags, analytics events and the popup stack. AwayAnHour builds
 * the shared start: a levelled digger gives an away rate, and a pause with the save time moved
 * back an hour makes the resume open the away-coins popup.
 * AdNetwork.SetRewardedVideoReadyForTest(false) before the claim makes the game skip the double
 * offer and pay at once; after the offer is shown, it makes the yes button's video count as not
 * watched.
 */
using System;
using System.Linq;
using UnityEngine.Analytics;
using Xunit;

public class AdTests : GameTest
{
	//-- a digger earning, an hour away, and the away popup

	static PopupAwayCoins AwayAnHour(out double expectedCoins)
	{
		StartGame();
		// The money lets the first digger def be levelled to 1, and its earning gives the nonzero
		// awayCoinsPerSecond that the expected pay is built from.
		Data.AddMoney(5);
		Data.LevelUpDigger(Singleton<DefDataManager>.Instance.GetDiggerDefs()[0], 1);
		Frames(0.1f);
		// An hour of the away rate, rounded: 0.25 coins a second gives 900.
		expectedCoins = Math.Round(3600 * Data.gameSave.awayCoinsPerSecond);
		// Moving the save time back while paused makes the resume look like an hour away.
		UnityEngine.Engine.Pause(true);
		Data.gameSave.lastSaveTime = DateTime.UtcNow.AddHours(-1);
		UnityEngine.Engine.Pause(false);
		Frames(0.1f);
		// The cast assumes the resume left the away popup on top of the stack.
		return (PopupAwayCoins)Singleton<PopupManager>.Instance.topPopup;
	}

	[Fact]
	public void WatchedVideoCountsSetsTheFlagAndIsAnnounced()
	{
		StartGame();
		int announced = 0;
		// The event is static, so the handler is removed in finally to keep it from counting
		// videos in other tests.
		AdMediationManagerMobile.RewardedVideoWatched handler = () => announced++;
		AdMediationManagerMobile.OnRewardedVideoWatched += handler;
		bool? result = null;
		try {
			Assert.True(AdMediationManagerBase.manager.isAdAvailable);
			// No frames pass before the asserts, so the callback must run within this call for
			// result to be set.
			AdMediationManagerBase.manager.PlayIncentivizedVideo(watched => result = watched);
		}
		finally {
			AdMediationManagerMobile.OnRewardedVideoWatched -= handler;
		}

		Assert.True(result);
		Assert.Equal(1, announced);
		Assert.Equal(1, Data.ReadStat(GameStatType.ADS_WATCHED));
		Assert.True(Data.FlagIsSet(FlagType.SHOW_AD_REWARD_LIST_ITEMS));
		Assert.Contains(Analytics.events, e => e.name == "RewardedAdBegin");
	}

	[Fact]
	public void AwayCoinsShowAfterAnHourAndNoPaysThemOnce()
	{
		double expected;
		PopupAwayCoins popup = AwayAnHour(out expected);
		Assert.True(expected > 0);
		Assert.Equal(expected, Data.pendingAwayCoins);
		Assert.Equal(expected.SpecialFormat(), popup.numPendingCoinsLabel.text);

		// Claiming replaces the away popup with the double-coins offer; No then pays the plain
		// amount once.
		popup.claimButton.SimulateClick();
		PopupAwayCoinsDoubleWithAd offer = Assert.IsType<PopupAwayCoinsDoubleWithAd>(Singleton<PopupManager>.Instance.topPopup);
		double money = Data.curMoney;
		offer.noButton.SimulateClick();

		Assert.Equal(money + expected, Data.curMoney);
		Assert.Equal(0, Data.pendingAwayCoins);
		Assert.False(Data.shouldOfferDoubleAwayCoinsAd);
		// Both the away popup and the offer are closed.
		Assert.Equal(0, Singleton<PopupManager>.Instance.numPopupsOnStack);
	}

	[Theory]
	[InlineData(true, 2)]
	[InlineData(false, 1)]	// the ad is closed before it ends: the plain coins
	public void DoubleOfferYesPlaysTheAdAndPaysTwiceWhenItIsWatched(bool watched, int times)
	{
		double expected;
		AwayAnHour(out expected).claimButton.SimulateClick();
		PopupAwayCoinsDoubleWithAd offer = (PopupAwayCoinsDoubleWithAd)Singleton<PopupManager>.Instance.topPopup;
		double money = Data.curMoney;
		AdNetwork.SetRewardedVideoReadyForTest(watched);
		offer.yesButton.SimulateClick();

		// Watched gives times 2: money plus twice the away pay and one ad counted; closed early
		// gives times 1 and none counted.
		Assert.Equal(money + times * expected, Data.curMoney);
		Assert.Equal(times - 1, Data.ReadStat(GameStatType.ADS_WATCHED));
		Assert.Equal(0, Data.pendingAwayCoins);
		Assert.False(Data.shouldOfferDoubleAwayCoinsAd);
		Assert.Equal(0, Singleton<PopupManager>.Instance.numPopupsOnStack);
	}

	[Fact]
	public void WithoutAnAdClaimPaysAtOnceWithoutTheOffer()
	{
		double expected;
		PopupAwayCoins popup = AwayAnHour(out expected);
		AdNetwork.SetRewardedVideoReadyForTest(false);
		double money = Data.curMoney;
		popup.claimButton.SimulateClick();

		Assert.Equal(money + expected, Data.curMoney);
		Assert.Equal(0, Data.pendingAwayCoins);
		Assert.Equal(0, Singleton<PopupManager>.Instance.numPopupsOnStack);
		// The offer was never shown, so the flag to offer it later stays set.
		Assert.True(Data.shouldOfferDoubleAwayCoinsAd);
	}

	[Fact]
	public void WatchedVideosFillTheRewardRowsWhichAreClaimedOrPaidFor()
	{
		StartGame();
		AdRewardsScrollingList list = Helpers.CreateInstance<AdRewardsScrollingList>("AdRewardsScrollingList", Game.transform);
		Frames(0.1f);
		// Before any video is watched, the list holds only the tutorial row.
		Assert.Empty(list.GetComponentsInChildren<AdRewardListItem>());
		Assert.Single(list.GetComponentsInChildren<ListTutorialListItem>());

		AdMediationManagerBase.manager.PlayIncentivizedVideo(watched => { });
		Frames(0.1f);
		AdRewardListItem[] rows = list.GetComponentsInChildren<AdRewardListItem>();
		// One video fills three reward rows; the first needs one video, so it shows 1 / 1.
		Assert.Equal(3, rows.Length);
		Assert.Equal("1 / 1", rows[0].progressLabel.text);
		rows[0].claimButtonUiItem.SimulateClick();
		Assert.True(rows[0].claimedCheckmark.activeSelf);
		// Claiming the first row grants 10 percent all-diggers DPS and shows the skip button on
		// the next row.
		Assert.Equal(10, Game.player.ReadStat(PlayerStatType.AllDiggersDpsPercent));
		Assert.True(rows[1].skipButtonUiItem.gameObject.activeSelf);

		AdMediationManagerBase.manager.PlayIncentivizedVideo(watched => { });
		Assert.Equal("1 / 2", rows[1].progressLabel.text);
		// The second row has 1 of its 2 videos; skipping it spends diamonds, and the test expects
		// 2 left after adding 7.
		Data.AddDiamonds(7);
		rows[1].skipButtonUiItem.SimulateClick();

		Assert.Equal(2, Data.curDiamonds);
		// The skipped row grants 15 percent hero damage, logs AdRewardSkipped and opens the third
		// row's skip.
		Assert.Equal(15, Game.player.ReadStat(PlayerStatType.HeroDamagePercent));
		Assert.True(rows[2].skipButtonUiItem.gameObject.activeSelf);
		Assert.Contains(Analytics.events, e => e.name == "AdRewardSkipped");
	}

	[Fact]
	public void DecreaseBuildTimeYesHandsTheAdResultToTheCallerAndNoOnlyDismisses()
	{
		StartGame();
		PopupManager popups = Singleton<PopupManager>.Instance;
		int calls = 0;
		bool given = false;
		Action<bool> onAdWatched = giveReward => { calls++; given = giveReward; };

		// No closes the popup without calling onAdWatched.
		popups.ShowPopupOnStack<PopupDecreaseBuildingBuildTimeWithAd>(new PopupDataDecreaseBuildingBuildTimeWithAd(onAdWatched, UiTransitionType.Grow)).noButton.SimulateClick();
		Assert.Equal(0, popups.numPopupsOnStack);
		Assert.Equal(0, calls);

		// Yes plays the video and passes its result to onAdWatched once, here true, counting one
		// ad watched.
		popups.ShowPopupOnStack<PopupDecreaseBuildingBuildTimeWithAd>(new PopupDataDecreaseBuildingBuildTimeWithAd(onAdWatched, UiTransitionType.Grow)).yesButton.SimulateClick();
		Assert.Equal(0, popups.numPopupsOnStack);
		Assert.Equal(1, calls);
		Assert.True(given);
		Assert.Equal(1, Data.ReadStat(GameStatType.ADS_WATCHED));
	}
}
