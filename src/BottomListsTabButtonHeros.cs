/// <summary>
/// Shows a "!" notifier on the heroes tab, while it is not the active tab, in two cases: the big
/// bang item becoming available through pending fossils, and the first hero becoming affordable
/// before the level-up tutorial has been seen. OnEnable attaches each handler only while its
/// condition is still unmet, and a flag records that, so OnDisable detaches exactly what was
/// attached. Selecting the tab hides the notifier.
/// </summary>
public class BottomListsTabButtonHeros : BottomListsTabButton
{
	private bool mFossilsModifiedHandlerAdded;
	private bool mMoneyModifiedHandlerAdded;

	//--CONSTRUCTION--
	public BottomListsTabButtonHeros()
	{
	}

	protected override void OnEnable()
	{
		base.OnEnable();

		if(!Singleton<PlayerDataManager>.Instance.FlagIsSet(FlagType.SHOW_HERO_BIG_BANG_LIST_ITEM))
		{
			PlayerDataManager.OnFossilsModified += HandleFossilsModified;
			mFossilsModifiedHandlerAdded = true;
		}

		if(!Singleton<PlayerDataManager>.Instance.TutorialHasBeenViewed(TutorialType.LEVEL_UP_HERO))
		{
			PlayerDataManager.OnMoneyModified += HandleMoneyModified;
			mMoneyModifiedHandlerAdded = true;
		}
	}

	protected override void OnDisable()
	{
		base.OnDisable();

		if(mFossilsModifiedHandlerAdded)
		{
			PlayerDataManager.OnFossilsModified -= HandleFossilsModified;
			mFossilsModifiedHandlerAdded = false;
		}

		if(mMoneyModifiedHandlerAdded)
		{
			PlayerDataManager.OnMoneyModified -= HandleMoneyModified;
			mMoneyModifiedHandlerAdded = false;
		}
	}

	private void HandleFossilsModified()
	{
		// Sets the flag once pending fossils pass 24.9, so 25 qualifies and 24.9 does not; the
		// flag check limits the analytics log to a single call.
		if(!Singleton<PlayerDataManager>.Instance.FlagIsSet(FlagType.SHOW_HERO_BIG_BANG_LIST_ITEM)
		   && Singleton<PlayerDataManager>.Instance.curPendingPrestigeFossils > 24.9)
		{
			Singleton<PlayerDataManager>.Instance.SetFlag(FlagType.SHOW_HERO_BIG_BANG_LIST_ITEM);

			if(Constants.LOG_ANALYTICS)
			{
				Singleton<AnalyticsManager>.Instance.LogPrestigeUnlocked();
			}
		}

		// The notifier shows only while this tab is inactive and the big bang button tutorial is
		// unseen; a notifier that is already active is left as it is.
		if(!isActiveTab
		   && Singleton<PlayerDataManager>.Instance.FlagIsSet(FlagType.SHOW_HERO_BIG_BANG_LIST_ITEM)
		   && !Singleton<PlayerDataManager>.Instance.TutorialHasBeenViewed(TutorialType.HERO_LIST_BIG_BANG_BUTTON)
		   && !mNotifierCurrentlyActive)
		{
			notifierGameObject.SetActive(true);
			notifierValueLabel.text = "!";
			mNotifierCurrentlyActive = true;
		}
	}

	private void HandleMoneyModified(double totalMoney, double deltaMoney)
	{
		if(!isActiveTab
		   && !Singleton<PlayerDataManager>.Instance.TutorialHasBeenViewed(TutorialType.LEVEL_UP_HERO)
		   && Singleton<PlayerDataManager>.Instance.CanAffordPurchaseWithMoney(Singleton<PlayerDataManager>.Instance.GetHeroData(0).upgradeCost)
		   && !mNotifierCurrentlyActive)
		{
			notifierGameObject.SetActive(true);
			notifierValueLabel.text = "!";
			mNotifierCurrentlyActive = true;
		}
	}

	protected override void TabToggled(tk2dUIToggleButton theToggleButton)
	{
		if(isActiveTab)
		{
			//turn notification off
			if(mNotifierCurrentlyActive)
			{
				notifierGameObject.SetActive(false);
				mNotifierCurrentlyActive = false;
			}
		}
	}
}
