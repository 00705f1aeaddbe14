/*
 * Row for one building, bound to its definition and saved data. Starting, skipping and shortening
 * a build all go through the BuildingManager on ClickGame's object, which owns the build clock and
 * the level changes; the row only reads their state back. The time left is measured on that
 * manager's now, not the system clock, so the countdown agrees with when the manager finishes the
 * build. RefreshBuildTimeUi updates the countdown and the skip price, and RefreshUi updates
 * everything else.
 */
using UnityEngine;

/// <summary>
/// Row for one building: its level, effect and the diamond cost of the next level; while a level
/// is building, the time left and ways to finish it sooner (diamonds, or an ad for 4 hours off).
/// </summary>
public class BuildingListItem : BaseListItem
{
	/// <summary>
	/// Four hours, which is 14400 seconds.
	/// </summary>
	private const double AD_BUILD_TIME_REDUCTION_S = 4 * 60 * 60;

	public tk2dSlicedSprite bgSprite;
	public tk2dSprite iconSprite;
	public TMPro.TextMeshPro nameLabel;
	public TMPro.TextMeshPro levelLabel;
	public TMPro.TextMeshPro effectLabel;
	public TMPro.TextMeshPro costLabel;
	public TMPro.TextMeshPro timeLeftLabel;
	public TMPro.TextMeshPro skipCostLabel;
	public tk2dUIItem buildButtonUiItem;
	public UpDownDisabledButton buildUpDownDisabledButton;
	public tk2dUIItem skipButtonUiItem;
	public UpDownDisabledButton skipUpDownDisabledButton;
	public tk2dUIItem adButtonUiItem;

	private DefBuilding mBuildingDef;
	private DataBuilding mBuildingData;

	private void OnEnable()
	{
		buildButtonUiItem.OnClick += HandleBuildButtonClicked;
		skipButtonUiItem.OnClick += HandleSkipButtonClicked;
		adButtonUiItem.OnClick += HandleAdButtonClicked;
	}

	private void OnDisable()
	{
		buildButtonUiItem.OnClick -= HandleBuildButtonClicked;
		skipButtonUiItem.OnClick -= HandleSkipButtonClicked;
		adButtonUiItem.OnClick -= HandleAdButtonClicked;
	}

	public void Initialize(DefBuilding buildingDef)
	{
		mBuildingDef = buildingDef;
		mBuildingData = buildingDef.buildingData;

		iconSprite.SetSprite(buildingDef.iconName);
		nameLabel.text = buildingDef.name;

		RefreshUi();
	}

	public void DiamondsModified(int totalDiamonds)
	{
		// Build is greyed out while building, at max level, or when the next level costs more than
		// the diamonds held. Skip is compared with a cost of 0 while not building.
		buildUpDownDisabledButton.disabled = mBuildingData.isBuilding || isMaxLevel || totalDiamonds < mBuildingDef.CostDiamondsForLevel(mBuildingData.level + 1);
		skipUpDownDisabledButton.disabled = totalDiamonds < skipCostDiamonds;
	}

	private void HandleBuildButtonClicked()
	{
		// The same conditions as the disabled look, checked again at click time.
		if (mBuildingData.isBuilding || isMaxLevel || !PlayerDataManager.Instance.CanAffordPurchaseWithDiamonds(mBuildingDef.CostDiamondsForLevel(mBuildingData.level + 1)))
		{
			return;
		}

		// Spends the next level's diamonds and starts its build time.
		buildingManager.StartBuilding(mBuildingDef);

		RefreshUi();
	}

	private void HandleSkipButtonClicked()
	{
		int cost = skipCostDiamonds;
		if (!mBuildingData.isBuilding || !PlayerDataManager.Instance.CanAffordPurchaseWithDiamonds(cost))
		{
			return;
		}

		PlayerDataManager.Instance.SpendDiamonds(cost);
		// The level is still the old one here, so level + 1 is the level being skipped to.
		if (Constants.LOG_ANALYTICS) { Singleton<AnalyticsManager>.Instance.LogBuildingPaidToSkip(mBuildingDef, cost, mBuildingData.level + 1); }

		// This levels up at once, which raises OnBuildingLeveledUp and recalculates DPS.
		buildingManager.FinishBuildingNow(mBuildingDef);

		RefreshUi();
	}

	private void HandleAdButtonClicked()
	{
		// The popup is given HandleAdWatched as its callback for the outcome of the ad.
		PopupDataDecreaseBuildingBuildTimeWithAd popupData = new PopupDataDecreaseBuildingBuildTimeWithAd(HandleAdWatched, UiTransitionType.Grow);
		PopupManager.Instance.ShowPopupOnStack<PopupDecreaseBuildingBuildTimeWithAd>(popupData);
	}

	private void HandleAdWatched(bool giveReward)
	{
		// The build may have ended while the popup was up; then there is nothing left to shorten.
		if (giveReward && mBuildingData.isBuilding)
		{
			// ReduceBuildTime runs the manager's check, so a cut past the end time finishes the
			// level immediately.
			buildingManager.ReduceBuildTime(mBuildingDef, AD_BUILD_TIME_REDUCTION_S);
		}

		RefreshUi();
	}

	/// <summary>
	/// Shows the time left on the level being built.
	/// </summary>
	public void RefreshBuildTimeUi()
	{
		if (!mBuildingData.isBuilding)
		{
			return;
		}

		// Rounded up, so 0.2 s left shows as 1 s rather than 0 before the level is done.
		timeLeftLabel.text = Helpers.FormatTimeHoursMinutesAndSeconds((int)System.Math.Ceiling(secondsLeft), false);
		skipCostLabel.text = skipCostDiamonds.ToString();
		DiamondsModified(PlayerDataManager.Instance.curDiamonds);
	}

	private BuildingManager buildingManager
	{
		get
		{
			// This is looked up on every use from ClickGame's object, where ClickGame adds it in
			// Awake.
			return ClickGame.Instance.GetComponent<BuildingManager>();
		}
	}

	private bool isMaxLevel
	{
		get
		{
			return mBuildingData.level >= mBuildingDef.maxLevel;
		}
	}

	private double secondsLeft
	{
		get
		{
			// Clamped at 0 for the moment between the clock passing the end time and the manager's
			// next check.
			return System.Math.Max(0, (mBuildingData.buildEndTime - buildingManager.now).TotalSeconds);
		}
	}

	/// <summary>
	/// The level's max skip cost in proportion to the build time left, at least 1 while building.
	/// </summary>
	private int skipCostDiamonds
	{
		get
		{
			if (!mBuildingData.isBuilding)
			{
				return 0;
			}

			int nextLevel = mBuildingData.level + 1;
			// Example: an 8 hour build with 2 hours left gives 0.25.
			double fractionLeft = secondsLeft / mBuildingDef.SecondsForLevel(nextLevel);
			// With a max skip cost of 40, a fraction of 0.25 costs 10 diamonds. With 1 s left the
			// result is ceil(40 / 28800) = 1, and Max keeps the cost at least 1 even at 0 s left.
			return System.Math.Max(1, (int)System.Math.Ceiling(mBuildingDef.MaxSkipCostDiamondsForLevel(nextLevel) * fractionLeft));
		}
	}

	public override float GetWidth()
	{
		return bgSprite.dimensions.x * transform.localScale.x;
	}

	public override float GetHeight()
	{
		return bgSprite.dimensions.y * transform.localScale.y;
	}

	public override void RefreshUi()
	{
		levelLabel.text = L.Get("BuildingLevel").Replace("[num]", mBuildingData.level.ToString());
		effectLabel.text = mBuildingDef.GetDescription(mBuildingData.level);

		bool building = mBuildingData.isBuilding;
		// Build shows only when idle and below max. Skip, ad and the countdown show only while
		// building.
		buildButtonUiItem.gameObject.SetActive(!building && !isMaxLevel);
		skipButtonUiItem.gameObject.SetActive(building);
		adButtonUiItem.gameObject.SetActive(building);
		timeLeftLabel.gameObject.SetActive(building);

		// At max level there is no next cost, so the label keeps its old text.
		if (!isMaxLevel)
		{
			costLabel.text = mBuildingDef.CostDiamondsForLevel(mBuildingData.level + 1).ToString();
		}

		RefreshBuildTimeUi();
		DiamondsModified(PlayerDataManager.Instance.curDiamonds);
	}
}
