/*
 * Provides a tutorial list row whose button opens the artifact-purchase popup. The handler is
 * attached only while the row is enabled. RefreshUi keeps the button disabled until the player has
 * prestiged at least once.
 */
using UnityEngine;
using TMPro;

public class BuyArtifactsTutorialListItem : BaseListItem
{
	public tk2dSlicedSprite bgSprite;
	
	public tk2dUIItem buyArtifactsButton;
	public UpDownDisabledButton buyArtifactsUpDownDisabledButton;

	private void OnEnable()
	{
		buyArtifactsButton.OnClick += HandleBuyArtifactsButtonClicked;
	}

	private void OnDisable()
	{
		buyArtifactsButton.OnClick -= HandleBuyArtifactsButtonClicked;
	}

	private void HandleBuyArtifactsButtonClicked()
	{
		// The popup is built with no transition type and pushed onto the popup stack.
		PopupDataBuyArtifacts popupData = new PopupDataBuyArtifacts( UiTransitionType.None );
		Singleton<PopupManager>.Instance.ShowPopupOnStack<PopupBuyArtifacts>( popupData, true, 0.8f, 0f );
	}

	public void Initialize()
	{
		RefreshUi();
	}

	public override float GetWidth()
	{
		return( bgSprite.dimensions.x * transform.localScale.x );
	}
	
	public override float GetHeight()
	{
		return( bgSprite.dimensions.y * transform.localScale.y );
	}

	public override void RefreshUi()
	{
		// Comparing against 0.9 rather than 1 means a stat of 0 disables the button and 1 or more
		// enables it.
		if( Singleton<PlayerDataManager>.Instance.ReadStat(GameStatType.NUM_TIMES_PRESTIGED) < 0.9 )
		{
			buyArtifactsUpDownDisabledButton.disabled = true;
		}
		else
		{
			buyArtifactsUpDownDisabledButton.disabled = false;
		}
	}
}
