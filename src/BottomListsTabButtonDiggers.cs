/// <summary>
/// Shows a "!" notifier on the diggers tab when the player can afford the base cost of one tracked
/// digger. Start tracks the first def, in list order, that is unlocked but still at level 0. An
/// unlock event replaces that digger, and buying the first level of the final digger clears it.
/// Money changes and unlocks both call UpdateUi, which compares affordability with the current
/// notifier state.
/// </summary>
public class BottomListsTabButtonDiggers : BottomListsTabButton
{
	private DefDigger mHighestUnlockedDiggerDef;
	private DataDigger mHighestUnlockedDiggerData;

	private PlayerDataManager mPlayerDataManager;

	//--CONSTRUCTION--
	public BottomListsTabButtonDiggers()
	{}

	//--MONOBEHAVIOR BUILT-IN METHODS--
	protected override void Start()
	{
		// Both fields that UpdateUi reads are filled here, before base.Start runs.
		FindHighestUnlockedDiggerData();

		mPlayerDataManager = Singleton<PlayerDataManager>.Instance;

		base.Start();
	}

	protected override void OnEnable()
	{
		base.OnEnable();

		// The same three handlers are attached here and detached in OnDisable, so a disabled tab
		// receives none of these events.
		PlayerDataManager.OnMoneyModified += HandleMoneyModified;
		DiggersScrollingList.OnDiggerUnlocked += HandleDiggerUnlocked;
		DiggerListItem.OnDiggerFirstLevelPurchased += HandleDiggerFirstLevelPurchased;
	}

	protected override void OnDisable()
	{
		base.OnDisable();

		PlayerDataManager.OnMoneyModified -= HandleMoneyModified;
		DiggersScrollingList.OnDiggerUnlocked -= HandleDiggerUnlocked;
		DiggerListItem.OnDiggerFirstLevelPurchased -= HandleDiggerFirstLevelPurchased;
	}

	//--EVENT HANDLERS--
	private void HandleMoneyModified(double totalMoney, double deltaMoney)
	{
		UpdateUi();
	}

	private void HandleDiggerUnlocked(DataDigger diggerData)
	{
		mHighestUnlockedDiggerData = diggerData;
		mHighestUnlockedDiggerDef = diggerData.diggerDef;

		UpdateUi();
	}

	private void HandleDiggerFirstLevelPurchased(int diggerDefId)
	{
		DataDigger dataDigger = Singleton<PlayerDataManager>.Instance.GetDiggerData(diggerDefId);
		// Only the final digger clears tracking; for any other digger the fields keep their value
		// until the next unlock event replaces them, and UpdateUi is not called from this handler.
		if(dataDigger.isFinalDigger)
		{
			mHighestUnlockedDiggerDef = null;
			mHighestUnlockedDiggerData = null;
		}
	}

	//--EXTERNAL METHODS--
	protected override void UpdateUi()
	{
		bool shouldActivateNotifier = false;

		//if we have a mHighestUnlockedDiggerData and we can afford to purchase it, show the notifier!
		if(mHighestUnlockedDiggerData != null && mPlayerDataManager.CanAffordPurchaseWithMoney(mHighestUnlockedDiggerData.diggerDef.baseCost))
		{
			shouldActivateNotifier = true;
		}

		// The notifier changes only when the result differs: if money rises to cover the base cost
		// it turns on once, and later money events leave it alone until affordability flips back.
		if(mNotifierCurrentlyActive != shouldActivateNotifier)
		{
			notifierGameObject.SetActive(shouldActivateNotifier);
			notifierValueLabel.text = "!";
			mNotifierCurrentlyActive = shouldActivateNotifier;
		}
	}

	//--INTERNAL METHODS--
	//find the highest unlocked digger that hasn't been puchased
	private void FindHighestUnlockedDiggerData()
	{
		bool highestUnlockedDiggerDataFound = false;

		System.Collections.Generic.List<DefDigger> diggerDefs = Singleton<DefDataManager>.Instance.GetDiggerDefs();
		for(int i = 0; i < diggerDefs.Count; i++)
		{
			DefDigger curDiggerDef = diggerDefs[i];
			DataDigger curDiggerData = curDiggerDef.diggerData;

			// The first match in def order wins and the loop stops; if nothing matches, both
			// fields are cleared below and UpdateUi never shows the notifier.
			if(curDiggerData.isUnlocked && curDiggerData.level == 0)
			{
				mHighestUnlockedDiggerDef = curDiggerDef;
				mHighestUnlockedDiggerData = curDiggerData;
				highestUnlockedDiggerDataFound = true;
				break;
			}
		}

		if(!highestUnlockedDiggerDataFound)
		{
			mHighestUnlockedDiggerDef = null;
			mHighestUnlockedDiggerData = null;
		}
	}
}
