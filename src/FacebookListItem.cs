/*
 * Offers free diamonds for opening the game's Facebook page. A click records that the link was
 * opened. The reward is paid in the handler for the app resuming: it drops NUM_FREE_DIAMONDS
 * diamonds, sets the liked flag and dismisses the popup.
 */
using UnityEngine;

/// <summary>
/// Free-diamonds row for liking the game on Facebook; the reward comes on the next resume.
/// </summary>
public class FacebookListItem : BaseListItem
{
	public const int NUM_FREE_DIAMONDS = 10;

	public tk2dSlicedSprite bgSprite;
	public tk2dUIItem actionButtonUiItem;
	public TMPro.TextMeshPro nameLabel;
	public TMPro.TextMeshPro descLabel;

	private bool mButtonClicked;

	void OnEnable()
	{
		actionButtonUiItem.OnClick += HandleActionButtonClicked;
		// The resume handler is attached only while the row is enabled, so a resume while it is
		// disabled pays nothing.
		PlayerDataManager.OnApplicationResumed += HandleApplicationResumed;
	}

	void OnDisable()
	{
		actionButtonUiItem.OnClick -= HandleActionButtonClicked;
		PlayerDataManager.OnApplicationResumed -= HandleApplicationResumed;
	}

	void HandleApplicationResumed(float elapsedTimeS, System.DateTime curDateTime)
	{
		// A resume with no click in this row first gives nothing.
		if (mButtonClicked)
		{
			SoundEffect.Play("diamond_reward");
			ClickGame.Instance.CreateItemDrops(ItemDropType.DIAMOND, NUM_FREE_DIAMONDS);
			PlayerDataManager.Instance.SetFlag(FlagType.LIKED_ON_FACEBOOK);
			PopupManager.Instance.DismissPopup();
		}
	}

	public void Initialize()
	{
		descLabel.text = L.Get("FacebookDesc").Replace("[num]", NUM_FREE_DIAMONDS.ToString());
		RefreshUi();
	}

	void HandleActionButtonClicked()
	{
		// Set before the link opens, which may pause the app.
		mButtonClicked = true;
		Constants.OpenUrlFacebook();
	}

	public override float GetWidth()
	{
		return bgSprite.dimensions.x * transform.localScale.x;
	}

	public override float GetHeight()
	{
		return bgSprite.dimensions.y * transform.localScale.y;
	}

	/// <summary>
	/// Nothing in this row changes after Initialize sets its description.
	/// </summary>
	public override void RefreshUi()
	{
	}
}
