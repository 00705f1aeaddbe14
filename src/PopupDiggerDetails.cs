/*
 * Shows one digger's name, level, damage and description, along with its upgrade list, the
 * player's money and a Spine character borrowed from DiggerDetailsSpineManager. SetData fills
 * everything from the DefDigger in the popup data. While the popup is enabled, damage-multiplier
 * events rewrite the damage label and money events rewrite the money label. Closing dismisses the
 * popup and raises a static event with the digger's defId, and OnDestroy hands the Spine character
 * back to its manager.
 */
using System;
using TMPro;
using UnityEngine;

/// <summary>
/// Popup for showing a digger's details and upgrades
/// </summary>
public class PopupDiggerDetails : PopupBase
{
	public delegate void DiggerDetailsPopupClosed(int diggerDefId);
	/// <summary>
	/// Raised only from the close button, after DismissPopup has been called, carrying the digger's
	/// defId.
	/// </summary>
	public static event DiggerDetailsPopupClosed OnDiggerDetailsPopupClosed;
	
	public tk2dSlicedSprite listBgSprite;
	
	public TextMeshPro moneyLabel;
	
	public TextMeshPro diggerNameLabel;
	public TextMeshPro diggerLevelLabel;
	public TextMeshPro diggerDpsLabel;
	public TextMeshPro diggerDescriptionLabel;
	
	public tk2dUIItem closeButton;
	public DiggerUpgradesScrollingList scrollingList;
	public tk2dUILayout uiLayout;
	
	public GameObject diggerSpinePosition;
	
	// State
	private DefDigger mDiggerDef;
	private DataDigger mDiggerData;
	
	/// <summary>
	/// Borrowed from DiggerDetailsSpineManager in SetData and returned by defId in OnDestroy.
	/// </summary>
	private DiggerForDetailsPopup mDiggerSpineCharacter;
	
	// ========================================================================== //
	
	// UI Callbacks
	
	private void OnEnable()
	{
		this.closeButton.OnClick += this.HandleCloseClicked;
		
		// Add observers
		Player.OnDpsModified += HandleDpsModified;
		Player.OnDiggerDamageMultiplierModified += HandleDiggerDamageMultiplierModified;
		PlayerDataManager.OnMoneyModified += HandleMoneyModified;
	}
	
	private void OnDisable()
	{
		this.closeButton.OnClick -= this.HandleCloseClicked;
		
		// Remove observers
		Player.OnDpsModified -= HandleDpsModified;
		Player.OnDiggerDamageMultiplierModified -= HandleDiggerDamageMultiplierModified;
		PlayerDataManager.OnMoneyModified -= HandleMoneyModified;
	}

	private void HandleCloseClicked()
	{
		// Close the popup
		Singleton<PopupManager>.Instance.DismissPopup();
		
		// Let the listener know
		if (PopupDiggerDetails.OnDiggerDetailsPopupClosed != null)
		{
			PopupDiggerDetails.OnDiggerDetailsPopupClosed(this.mDiggerDef.defId);
		}
	}
	
	private void HandleDpsModified()
	{
		Player player = Singleton<ClickGame>.Instance.player;

		// Damage shown is the digger's base DPS times its per-digger multiplier times the player's
		// total digger multiplier, then rounded, so 100 × 1.5 × 2 gives 300.
		// HandleDiggerDamageMultiplierModified and SetData use the same formula.
		this.diggerDpsLabel.text = L.Get("DiggerDamage")
			.Replace("[num]", System.Math.Round(this.mDiggerData.currentDpsNoMultipliers * player.DpsMultiplierForDigger(this.mDiggerDef.defId) * player.totalDiggerDamageMultiplier).SpecialFormat());
	}
	
	private void HandleDiggerDamageMultiplierModified()
	{
		Player player = Singleton<ClickGame>.Instance.player;

		this.diggerDpsLabel.text = L.Get("DiggerDamage")
			.Replace("[num]", System.Math.Round(this.mDiggerData.currentDpsNoMultipliers * player.DpsMultiplierForDigger(this.mDiggerDef.defId) * player.totalDiggerDamageMultiplier).SpecialFormat());
	}
	
	private void HandleMoneyModified(double totalMoney, double deltaMoney)
	{
		// Uses the total passed by the event instead of reading PlayerDataManager.
		this.moneyLabel.text = totalMoney.SpecialFormat();
	}

	#region Public
	
	public override void SetData(IGuiData thePopupData)
	{
		float UI_HEIGHT = Helpers.ScreenExtentsHeight - 20;
		float boundsY = 5;
		// Same layout bounds as the diamond store: the screen height less 20, starting 5 above the
		// bottom, 347 units wide from x=5.
		this.uiLayout.SetBounds(new Vector3(5, boundsY, 0),
		                        new Vector3(352, boundsY + UI_HEIGHT));

		base.SetData(thePopupData);
		
		// Get the data
		PopupDataDiggerDetails popupData = thePopupData as PopupDataDiggerDetails;
		
		this.mDiggerDef = popupData.diggerDef;
		this.mDiggerData = this.mDiggerDef.diggerData;

		// Get the player
		Player player = Singleton<ClickGame>.Instance.player;

		// Fill in the static stuffs
		this.diggerNameLabel.text = this.mDiggerDef.name;
		this.diggerLevelLabel.text = L.Get("DiggerLevel").Replace("[num]", this.mDiggerData.level.ToString());
		this.diggerDpsLabel.text= L.Get("DiggerDamage").Replace("[num]", System.Math.Round(this.mDiggerData.currentDpsNoMultipliers * player.DpsMultiplierForDigger(this.mDiggerDef.defId) * player.totalDiggerDamageMultiplier).SpecialFormat());
		this.diggerDescriptionLabel.text = this.mDiggerDef.description;
		
		// The upgrade list is given the def before its visible area is set.
		this.scrollingList.SetDiggerDef(this.mDiggerDef);
		
		this.scrollingList.SetVisibleAreaLength(listBgSprite.GetHeight() - this.scrollingList.itemGapVertical);


		// SPINE!
		this.mDiggerSpineCharacter = Singleton<DiggerDetailsSpineManager>.Instance.GetDigger(this.mDiggerDef.defId);
		this.mDiggerSpineCharacter.transform.SetParent(this.transform);
		// Places the character at the anchor object's world position plus the character's own
		// offsets, then forces z to 0.
		this.mDiggerSpineCharacter.transform.SetPositionXY(mDiggerSpineCharacter.offsetX + diggerSpinePosition.transform.GetPositionX(),
		                                                   mDiggerSpineCharacter.offsetY + diggerSpinePosition.transform.GetPositionY());
		mDiggerSpineCharacter.transform.SetPositionZ(0);

		// Money
		this.moneyLabel.text = Singleton<PlayerDataManager>.Instance.curMoney.SpecialFormat();
}
	
	/// <summary>
	/// The return is skipped when the manager singleton no longer exists.
	/// </summary>
	protected override void OnDestroy() 
	{
		// Clean State
		if (Singleton<DiggerDetailsSpineManager>.exists) { Singleton<DiggerDetailsSpineManager>.Instance.ReturnDigger(this.mDiggerDef.defId); }
		
		base.OnDestroy();
	}
	
	#endregion
}
