/*
 * A list entry whose button opens the more-games page and records the click. On the next
 * application resume it plays a sound and drops diamonds. It also sets the more-games flag and
 * dismisses the popup.
 */
using UnityEngine;

public class MoreGamesListItem : BaseListItem
{
	/// <summary>
	/// Used for both the diamond drop and the number shown in the description.
	/// </summary>
	public const int NUM_FREE_DIAMONDS = 10;

	public tk2dSlicedSprite bgSprite;
	public tk2dUIItem actionButtonUiItem;
	public TMPro.TextMeshPro nameLabel;
	public TMPro.TextMeshPro descLabel;

	/// <summary>
	/// Set by the button, so only a resume after a click in this entry grants the reward.
	/// </summary>
	private bool mButtonClicked;

	void OnEnable()
	{
		actionButtonUiItem.OnClick += HandleActionButtonClicked;
		PlayerDataManager.OnApplicationResumed += HandleApplicationResumed;
	}

	void OnDisable()
	{
		actionButtonUiItem.OnClick -= HandleActionButtonClicked;
		PlayerDataManager.OnApplicationResumed -= HandleApplicationResumed;
	}

	void HandleApplicationResumed(float elapsedTimeS, System.DateTime curDateTime)
	{
		if (mButtonClicked)
		{
			SoundEffect.Play("diamond_reward");
			// Creates NUM_FREE_DIAMONDS diamond drops, 10 here.
			ClickGame.Instance.CreateItemDrops(ItemDropType.DIAMOND, NUM_FREE_DIAMONDS);
			PlayerDataManager.Instance.SetFlag(FlagType.MORE_GAMES_CLICKED);
			PopupManager.Instance.DismissPopup();
		}
	}

	public void Initialize()
	{
		// Fills the [num] placeholder with the diamond count.
		descLabel.text = L.Get("MoreGamesDesc").Replace("[num]", NUM_FREE_DIAMONDS.ToString());
		RefreshUi();
	}

	void HandleActionButtonClicked()
	{
		mButtonClicked = true;
		Constants.OpenUrlMoreGames();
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
		
	}
}
