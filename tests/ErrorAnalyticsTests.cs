/*
 * Covers the error box shown when a save fails and its bug-report button against the stub
 * BugReportServer, the debugger's auto-start settings, analytics logging that follows the player's
 * consent, and the change notice raised by SROptions. The save failure is forced by putting a
 * directory where the backup file goes and then pausing, which makes the game save. Static stub
 * state such as BugReportServer.online and Analytics.events is switched and read between steps
 * within a single test.
 */
using System.IO;
using System.Linq;
using SRDebugger.Services;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

public class ErrorAnalyticsTests : GameTest
{
	[Fact]
	public void FailedSaveShowsTheBoxSizedToItsTextAndItsBugReportReachesTheServer()
	{
		StartGame();
		// Creating the backup file fails while a directory sits at its path, and that failure
		// makes the error box appear.
		Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "game_bak.ttd"));
		// Pausing makes the game save.
		Engine.Pause(true);

		ErrorMessageBox box = Object.FindObjectOfType<ErrorMessageBox>();
		string text = L.Get("ReleaseBuildErrorMessageLowMemory");
		Assert.Equal(text, box.errorLabel.text);
		Vector3 size = box.uiLayout.GetMaxBounds() - box.uiLayout.GetMinBounds();
		// The width grows with the message: a 40-character text would give 40 x 10 + 20 = 420.
		Assert.Equal(text.Length * 10f + 20f, size.x);
		Assert.Equal(20f + 20f, size.y);
		Assert.False(box.reportBugDarknessOverlay.gameObject.activeSelf);

		// A failed send leaves the button on; the overlay hides after either answer.
		BugReportServer.online = false;
		box.submitBugReportButtonUiItem.SimulateClick();
		Assert.True(box.reportBugDarknessOverlay.gameObject.activeSelf);
		// 0.1 s is 6 ticks, enough for the send to answer and the overlay to hide.
		Frames(0.1f);
		Assert.False(box.reportBugDarknessOverlay.gameObject.activeSelf);
		Assert.False(box.submitBugReportButton.disabled);
		Assert.Empty(BugReportServer.reports);

		BugReportServer.online = true;
		box.submitBugReportButtonUiItem.SimulateClick();
		Frames(0.1f);
		Assert.False(box.reportBugDarknessOverlay.gameObject.activeSelf);
		Assert.True(box.submitBugReportButton.disabled);
		// Single requires exactly one report, so the earlier send while offline stored nothing.
		byte[] png = BugReportServer.reports.Single().screenshotPng;
		// These are the opening bytes of the PNG file signature, so the screenshot was encoded as
		// PNG.
		Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4));
	}

	[Theory]
	[InlineData(true, true, true)]
	[InlineData(false, true, false)]
	[InlineData(true, false, false)]
	public void AutoInitializeStartsTheDebuggerOnlyWhenEnabledAndAutoLoad(bool enabled, bool autoLoad, bool started)
	{
		SRDebugger.Settings.Instance.IsEnabled = enabled;
		SRDebugger.Settings.Instance.AutoLoad = autoLoad;

		// OnLoad reads the two settings just set, and SRDebug.Instance stays null unless both are
		// on.
		SRDebugger.AutoInitialize.OnLoad();

		Assert.Equal(started, SRDebug.Instance != null);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void DiggerBoughtAndPlanetDugAreLoggedOnlyWhileThePlayerAllowsAnalytics(bool allow)
	{
		StartGame();
		// With consent withdrawn, the game quits, which saves, and starts again, so the new run
		// reads the setting from the save.
		if (!allow) {
			Data.gameSave.allowAnalytics = false;
			Application.Quit();
			Engine.Reset();
			StartGame();
		}
		DiggersScrollingList list = Helpers.CreateInstance<DiggersScrollingList>("DiggersScrollingList", Game.transform);
		Data.AddMoney(100);
		Frames(0.1f);
		DiggerListItem row = list.GetComponentInChildren<DiggerListItem>();
		// Two clicks on the first row yield a single DiggerPurchased event for digger 0 in the
		// list below.
		row.levelUpButtonUiItem.SimulateClick();
		row.levelUpButtonUiItem.SimulateClick();
		Data.AddMoney(1e30);
		Data.LevelUpDigger(Singleton<DefDataManager>.Instance.GetDiggerDef(4), 400);
		// At this level digger 4 clears a layer a frame, so 7.5 s digs out the whole planet and
		// logs every percent step and the completion.
		Frames(7.5f);

		Assert.Equal(allow, Constants.LOG_ANALYTICS);
		if (!allow) {
			Assert.Empty(Analytics.events);
			return;
		}
		Assert.Equal(new object[] { 0, 4 }, Analytics.events.Where(e => e.name == "DiggerPurchased").Select(e => e.values["DiggerDefId"]));
		// Progress is logged in steps of 10 percent, one event for each step, up to 100.
		Assert.Equal(new object[] { 10, 20, 30, 40, 50, 60, 70, 80, 90, 100 }, Analytics.events.Where(e => e.name == "Planet0PercentComplete").Select(e => e.values["PercentComplete"]));
		Assert.Equal("P0", Analytics.events.Single(e => e.name == "PlanetComplete").values["PlanetDefId"]);
		// The first-time completion is the last event logged.
		AnalyticsEvent first = Analytics.events.Last();
		Assert.Equal("PlanetCompleteFirstTime", first.name);
		Assert.Equal(415d, first.values["LayersDestroyed"]);
		Assert.Equal(Data.curDiamonds, first.values["CurDiamonds"]);
	}

	[Fact]
	public void OptionsRaisePropertyChangedWithTheirName()
	{
		object sender = null;
		string name = null;
		SROptionsPropertyChanged handler = (s, n) => { sender = s; name = n; };
		SROptions.Current.PropertyChanged += handler;
		SROptions.Current.OnPropertyChanged("Testing123");
		SROptions.Current.PropertyChanged -= handler;

		Assert.Same(SROptions.Current, sender);
		Assert.Equal("Testing123", name);
	}
}
