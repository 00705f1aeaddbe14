/*
 * Shows the diamond store: a scrolling list sized to its background sprite and a label with the
 * player's current diamond count. While the popup is enabled, PlayerDataManager's diamonds event
 * keeps that label current.
 */
using TMPro;
using UnityEngine;

/// <summary>
/// Popup for the diamond store
/// </summary>
public class PopupDiamondStore : PopupBase
{
	public tk2dSlicedSprite listBgSprite;
	public tk2dUIItem closeButton;
	public DiamondStoreScrollingList scrollingList;
	public tk2dUILayout uiLayout;
	
	public TextMeshPro diamondsLabel;
	
	// ========================================================================== //
	
	// UI Callbacks
	
	private void OnEnable()
	{
		this.closeButton.OnClick += this.HandleCloseClicked;
		PlayerDataManager.OnDiamondsModified += this.HandleDiamondsModified;
	}
	
	private void OnDisable()
	{
		this.closeButton.OnClick -= this.HandleCloseClicked;
		PlayerDataManager.OnDiamondsModified -= this.HandleDiamondsModified;
	}

	private void HandleCloseClicked()
	{
		// Close the popup
		Singleton<PopupManager>.Instance.DismissPopup();
	}
	
	/// <summary>
	/// Both arguments are ignored; RefreshUi reads the total straight from PlayerDataManager.
	/// </summary>
	private void HandleDiamondsModified(int totalDiamonds, int deltaDiamonds)
	{
		this.RefreshUi();
	}
	
	// ========================================================================== //
	
	#region Public
	
	public override void SetData(IGuiData thePopupData)
	{
		// Layout spans the screen height less 20, from 5 above the bottom to 15 below the top, 347
		// units wide from x=5.
		float UI_HEIGHT = Helpers.ScreenExtentsHeight - 20;
		float boundsY = 5;
		// Bounds are applied before base.SetData runs and before listBgSprite's height is read for
		// the list below.
		this.uiLayout.SetBounds(new Vector3(5, boundsY, 0),
		                        new Vector3(352, boundsY + UI_HEIGHT));

		base.SetData(thePopupData);

		// The visible length is the background height minus one vertical gap, so a 400-unit
		// background with a 10-unit gap leaves 390 for items.
		this.scrollingList.SetVisibleAreaLength(listBgSprite.GetHeight() - this.scrollingList.itemGapVertical);

		this.RefreshUi();
	}
	
	// ========================================================================== //
	
	#region UI
	
	private void RefreshUi()
	{
		// Labels
		this.diamondsLabel.text = Singleton<PlayerDataManager>.Instance.curDiamonds.ToString();
	}
		
	#endregion

	#endregion
	
	// ========================================================================== //
	
	#region Clean Up
	
	protected override void OnDestroy() 
	{
		base.OnDestroy();
	}
	
	#endregion

}
