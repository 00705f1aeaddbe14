/*
 * Drives the shared UI services after a normal game start. Modal dialogs and popups stack and
 * reveal what lies beneath when closed, and callouts replace one another. Tutorials show at most
 * once per run and never again once their button was pressed. Several popups and prefabs are also
 * checked for timed behaviour, text and layout. The static properties fetch each manager's
 * Instance on every access, so after Engine.Reset they reach the new instances rather than those
 * of the first run.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class UiTests : GameTest
{
	const UiTransitionType Grow = UiTransitionType.Grow;
	static ModalDialogManager Dialogs { get { return Singleton<ModalDialogManager>.Instance; } }
	static PopupManager Popups { get { return Singleton<PopupManager>.Instance; } }
	static CalloutManager Callouts { get { return Singleton<CalloutManager>.Instance; } }
	static TutorialManager Tutorials { get { return Singleton<TutorialManager>.Instance; } }

	[Fact]
	public void DialogsStackAndEachButtonRunsItsCallbackThenCloses()
	{
		StartGame();
		DialogWaitingForSomething wait = Dialogs.ShowDialog<DialogWaitingForSomething>("wait", new DialogDataWaitingForSomething(L.Get("WaitingForPurchase")));
		string dots = "";
		// Sampling every 0.3 s and counting the characters after the prefix shows the waiting dots
		// run 0, 1, 2, 3 and then wrap back to 0.
		for (int i = 0; i < 5; i++, Frames(0.3f)) {
			dots += wait.messageLabel.text.Substring("Contacting the store".Length).Length;
		}
		Assert.Equal("01230", dots);

		DialogMessageOneButton message = Dialogs.ShowDialog<DialogMessageOneButton>("msg", new DialogDataMessageOneButton(L.Get("NoAdAvailableDesc"), Grow));
		bool openInCallback = false;
		DialogYesNo yesNo = Dialogs.ShowDialog<DialogYesNo>("review", new DialogDataYesNo(L.Get("DialogLeaveReviewTitle"), L.Get("DialogLeaveReview"),
			null, () => openInCallback = Dialogs.currentDialog is DialogYesNo, L.Get("ButtonNo"), L.Get("ButtonYes"), Grow));
		Assert.Equal(new[] { "Enjoying the dig?", "Would you like to leave a review?", "No", "Yes" },
			new[] { yesNo.headingLabel.text, yesNo.messageLabel.text, yesNo.noButtonLabel.text, yesNo.yesButtonLabel.text });
		yesNo.yesButton.SimulateClick();
		Assert.True(openInCallback);
		Assert.Equal("No video is available right now. Please try again later.", message.messageLabel.text);
		message.okayButton.SimulateClick();
		// Closing the two stacked dialogs leaves the waiting dialog, the first one shown, current
		// again.
		Assert.Same(wait, Dialogs.currentDialog);
	}

	/// <summary>
	/// Coins and fossils show 1234567 abbreviated as 1.23M, while diamonds show it in full. Yes
	/// plays the purchase sound and no plays the button click sound. Either button runs its
	/// callback and closes the dialog.
	/// </summary>
	[Theory]
	[InlineData(ItemDropType.COIN, false, "icon_coin", "1.23M", "button_click")]
	[InlineData(ItemDropType.DIAMOND, true, "icon_diamond", "1234567", "purchase")]
	[InlineData(ItemDropType.ACTIVE_FOSSIL, true, "icon_fossil", "1.23M", "purchase")]
	public void CurrencyDialogShowsTheDropIconAndAmountFormat(ItemDropType type, bool yes, string icon, string amount, string sound)
	{
		StartGame();
		Dialogs.CloseDialog();	// the starter pack offer of a new save
		string pressed = null;
		DialogYesNoCurrency dialog = Dialogs.ShowDialog<DialogYesNoCurrency>("cost", new DialogDataYesNoCurrency(type, 1234567, L.Get("ArtifactRerollConfirmation"),
			() => pressed = "no", () => pressed = "yes", L.Get("ButtonNo"), L.Get("ButtonYes"), Grow));
		Assert.Equal(new[] { icon, amount, "Show a new choice of artifacts?" }, new[] { dialog.currencySprite.spriteName, dialog.currencyAmountLabel.text, dialog.messageLabel.text });
		(yes ? dialog.yesButton : dialog.noButton).SimulateClick();
		Assert.Equal(yes ? "yes" : "no", pressed);
		Assert.Equal(sound, AudioSource.played.Last());
		Assert.Null(Dialogs.currentDialog);
	}

	[Fact]
	public void PopupsStackAndOkayDismissesTheTopOne()
	{
		StartGame();
		PopupMessageOneButton first = Popups.ShowPopupOnStack<PopupMessageOneButton>(new PopupDataMessageOneButton("First", "One", Grow));
		PopupMessageOneButton second = Popups.ShowPopupOnStack<PopupMessageOneButton>(new PopupDataMessageOneButton(L.Get("DialogNotEnoughDiamondsTitle"), L.Get("DialogNotEnoughDiamonds"), Grow));
		Assert.Equal("Not enough diamonds|You need more diamonds. Visit the store?", second.headingLabel.text + "|" + second.messageLabel.text);
		second.okayButton.SimulateClick();
		Assert.Same(first, Popups.topPopup);
		first.okayButton.SimulateClick();
		Assert.Equal(0, Popups.numPopupsOnStack);
	}

	[Fact]
	public void CalloutsShowOneAtATimeAndTheTutorialButtonMarksItViewed()
	{
		StartGame();
		CalloutSimpleText simple = Callouts.ShowCallout<CalloutSimpleText>(new CalloutDataSimpleText(L.Get("TutorialBUILDINGS")));
		Assert.Equal("Start research to get lasting bonuses.", simple.label.text);
		// The callout is sized to its label's preferred size plus 20 in each dimension.
		Assert.Equal(new[] { simple.label.preferredWidth + 20, simple.label.preferredHeight + 20 }, new[] { simple.width, simple.height });
		CalloutTooltip tooltip = Callouts.ShowCallout<CalloutTooltip>(new CalloutDataTooltip("Tip", 0.5f));
		// With a 0.5 s delay the tooltip is still hidden at 0.4 s and visible at 0.6 s. Showing it
		// destroyed the simple callout, which Unity's equality then reports as null.
		Frames(0.4f);
		Assert.True(simple == null);
		Assert.False(tooltip.visualParent.activeSelf);
		Frames(0.2f);
		Assert.True(tooltip.visualParent.activeSelf);

		// The callout is placed at the given x and y, and pressing its button both records the
		// tutorial as viewed and closes it.
		Tutorials.ShowTutorialOnlyTryOnce(TutorialType.ACHIEVEMENTS, 100, 200);
		CalloutOneButtonTutorial tutorial = (CalloutOneButtonTutorial)Callouts.currentCallout;
		Assert.Equal("Reach goals to earn achievement rewards.", tutorial.label.text);
		Assert.Equal(new Vector3(100, 200, 0), tutorial.transform.position);
		tutorial.buttonUiItem.SimulateClick();
		Assert.True(Data.TutorialHasBeenViewed(TutorialType.ACHIEVEMENTS));
		Assert.Null(Callouts.currentCallout);
	}

	[Fact]
	public void TutorialShowsOnceARunAndNeverAfterItWasViewed()
	{
		StartGame();
		// Closed without its button, BUILDINGS is not shown again in the same run; AD_REWARDS is
		// dismissed with its button.
		Tutorials.ShowTutorialOnlyTryOnce(TutorialType.BUILDINGS, 0, 0);
		Callouts.CloseCallout();
		Tutorials.ShowTutorialOnlyTryOnce(TutorialType.BUILDINGS, 0, 0);
		Assert.Null(Callouts.currentCallout);
		Tutorials.ShowTutorialOnlyTryOnce(TutorialType.AD_REWARDS, 0, 0);
		((CalloutOneButtonTutorial)Callouts.currentCallout).buttonUiItem.SimulateClick();
		// Quit followed by Engine.Reset acts as a restart: the viewed AD_REWARDS stays hidden,
		// while BUILDINGS, never viewed, shows again.
		Application.Quit();

		Engine.Reset();
		StartGame();
		Tutorials.ShowTutorialOnlyTryOnce(TutorialType.AD_REWARDS, 0, 0);
		Assert.Null(Callouts.currentCallout);
		Tutorials.ShowTutorialOnlyTryOnce(TutorialType.BUILDINGS, 0, 0);
		Assert.NotNull(Callouts.currentCallout);
	}

	[Fact]
	public void PlanetProgressFollowsTheLayerOnceASecond()
	{
		StartGame();
		PopupPlanetProgress popup = Popups.ShowPopupOnStack<PopupPlanetProgress>(new PopupDataPlanetProgress(Singleton<DefDataManager>.Instance.GetPlanetDef(0), Grow));
		float startY = popup.progressIndicator.transform.localPosition.y;
		Assert.Equal("Terra Nova progress|Depth: 0 m", popup.headingLabel.text + "|" + popup.progressIndicatorLabel.text);
		Assert.Equal(1f, popup.tunnelOverlaySprite.clipTopRight.y);

		// Moving to a fifth of the diggable layers changes nothing at 0.5 s, but by 1.1 s the
		// label has refreshed. The overlay clip drops from 1 to 0.8, which is 1 minus the 0.2
		// progress. The indicator moves the same 0.2 of the way from startY toward startY minus
		// the sprite height plus 5.
		Data.gameSave.curLayerId = Game.planetTimeline.numDiggableLayers / 5;
		Frames(0.5f);
		Assert.Equal("Depth: 0 m", popup.progressIndicatorLabel.text);
		Frames(0.6f);
		Assert.Equal("Depth: 830 m", popup.progressIndicatorLabel.text);
		Assert.Equal(0.8f, popup.tunnelOverlaySprite.clipTopRight.y, 4);
		Assert.Equal(Mathf.Lerp(startY, startY - popup.tunnelOverlaySprite.GetSpriteHeight() + 5, 0.2f), popup.progressIndicator.transform.localPosition.y, 3);
		popup.closeButton.SimulateClick();
		Assert.Equal(0, Popups.numPopupsOnStack);
	}

	[Fact]
	public void CoreSampleComicClosesOnAClickOnlyAfterItsSequence()
	{
		StartGame();
		PopupCoreSampleComic comic = Popups.ShowPopupOnStack<PopupCoreSampleComic>(new PopupDataBase());
		// The darkness overlay behind the popup is the click target, found by its object name.
		tk2dUIItem shield = UnityEngine.Object.FindObjectsOfType<tk2dUIItem>().Single(i => i.name == "PopupDarknessOverlay");
		Assert.Equal("comic_coresample_2", comic.comicSprite2.texture.name);
		Assert.Equal(new Vector2(160, 120), comic.comicSprite1.builtSize);
		// The info object appears between 3.4 s and 4 s.
		Frames(3.4f);
		Assert.False(comic.coreSampleInfoGameObject.activeSelf);
		Frames(0.6f);
		Assert.True(comic.coreSampleInfoGameObject.activeSelf);
		// A click at 4 s leaves the popup open with the two comic sprites at x 84 and
		// ScreenExtentsWidth minus 84. A click 0.8 s later closes it and destroys the overlay.
		shield.SimulateClick();
		Assert.Equal(1, Popups.numPopupsOnStack);
		Assert.Equal(new[] { 84f, Helpers.ScreenExtentsWidth - 84f }, new[] { comic.comicSprite1.transform.position.x, comic.comicSprite2.transform.position.x });

		Frames(0.8f);
		shield.SimulateClick();
		Frames(0.1f);
		Assert.Equal(0, Popups.numPopupsOnStack);
		Assert.True(shield == null);
	}

	[Fact]
	public void TabsButtonAndListItemsAnswerAsTheirPrefabsDo()
	{
		StartGame();
		GameObject holder = new GameObject("BottomLists");
		// Unity holds back Awake and OnEnable for objects in an inactive hierarchy, so building
		// the tabs under an inactive holder lets Initialize(2) run before they start up.
		holder.SetActive(false);
		tk2dUIExtTabContainerBottomLists tabs = Make<tk2dUIExtTabContainerBottomLists>(holder.transform);
		tabs.Initialize(2);
		holder.SetActive(true);
		Frames(0.02f);
		// Encodes the selected index, then one on-flag per tab and one active-flag per content;
		// "0:100100" means tab 0 is on and only its content is shown.
		Func<string> tabState = () => tabs.selectedTab + ":" + string.Concat(tabs.tabs.Select(t => t.IsOn ? 1 : 0)) + string.Concat(tabs.contents.Select(c => c.activeSelf ? 1 : 0));
		Assert.Equal("0:100100", tabState());
		tabs.tabs[1].uiItem.SimulateClick();
		Assert.Equal("1:010010", tabState());
		// Clicking the selected tab again and then tab 2 both leave tab 1 selected.
		tabs.tabs[1].uiItem.SimulateClick();
		tabs.tabs[2].uiItem.SimulateClick();
		Assert.Equal("1:010010", tabState());

		UpDownDisabledButton button = Make<UpDownDisabledButton>(Game.transform);
		// As the prefab wires it: the collider is on the button's uiItem object.
		button.boxCollider = button.uiItem.GetComponent<BoxCollider>();
		Func<string> state = () => (button.upStateGO.activeSelf ? "up" : "") + (button.downStateGO.activeSelf ? "down" : "") + (button.disabledStateGO.activeSelf ? "disabled" : "");
		string pressed = null;
		// OnDown records the visible state at the moment of the press.
		button.uiItem.OnDown += () => pressed = state();
		button.disabled = true;
		button.uiItem.SimulateClick();
		// The disabled button shows only its disabled state and does not raise OnDown here, so
		// pressed stays null and adds nothing to the string.
		Assert.Equal("disabled", state() + pressed);
		button.disabled = false;
		button.uiItem.SimulateClick();
		// Enabled, the button shows the down state during the press and returns to up afterwards.
		Assert.Equal("down>up", pressed + ">" + state());
		// Disabled by its own click, it shows only the disabled state when the release comes.
		button.InternalSetUseOnReleaseInsteadOfOnUp(true);
		button.uiItem.OnClick += () => button.disabled = true;
		button.uiItem.SimulateClick();
		Assert.Equal("disabled", state());

		SettingsStatsListItem stats = Make<SettingsStatsListItem>(Game.transform);
		// The two heading lines match the two value lines, and the item's height is the headings
		// label's preferred height plus 40.
		stats.Initialize(new StatsGroup { title = "Stats", statNames = L.Get("GameStat_0") + "\n" + L.Get("GameStat_2"), statValues = "12\n3" });
		Assert.Equal("Stats|Taps\nLayers destroyed|12\n3", stats.titleLabel.text + "|" + stats.headingsLabel.text + "|" + stats.valuesLabel.text);
		Assert.Equal(stats.headingsLabel.preferredHeight + 40, stats.GetHeight());
		DiamondStoreScrollingList store = Make<DiamondStoreScrollingList>(Game.transform);
		DiggersScrollingList diggers = Make<DiggersScrollingList>(Game.transform);
		// The frames let both scrolling lists build their items, including the tutorial item of
		// the diggers list.
		Frames(0.1f);
		ListTutorialListItem tutorial = diggers.GetComponentInChildren<ListTutorialListItem>();
		Assert.Contains("Diamond Packs", store.GetComponentsInChildren<ListHeaderListItem>().Select(h => h.nameLabel.text));
		Assert.Equal("tutorial_icon_diggers|Diggers|Hire diggers to dig for you, even while you are away.",
			tutorial.iconSprite.spriteName + "|" + tutorial.titleLabel.text + "|" + tutorial.descLabel.text);
	}

	static T Make<T>(Transform parent) where T : Component
	{
		// The prefab name is the type name, e.g. Make<DiggersScrollingList> asks for
		// "DiggersScrollingList".
		return Helpers.CreateInstance<T>(typeof(T).Name, parent);
	}
}
