/*
 * Shows how far down the current planet the player has dug, using a clipped tunnel overlay on a
 * planet sprite, a moving indicator and a depth label. SetData records the indicator's starting
 * height and travel range, then draws once. After that, Update checks once a second whether
 * ClickGame's current layer has changed and redraws only then.
 */
using System;
using TMPro;
using UnityEngine;

/// <summary>
/// Popup for planet details, namely what upgrades we have unlocked.
/// </summary>
public class PopupPlanetProgress : PopupBase
{
	public tk2dUIItem closeButton;
	
	public tk2dSprite   planetSprite;
	public tk2dClippedSprite tunnelOverlaySprite;
	public GameObject	progressIndicator;
	
	public TextMeshPro headingLabel;
	public TextMeshPro progressIndicatorLabel;
	
	// State
	private DefPlanet  	mPlanetDef;
	/// <summary>
	/// The indicator travels from its starting local y at the top down by the overlay height less 5
	/// at the bottom.
	/// </summary>
	private float	   	mTunnelOverlaySpriteHeight;	
	private float	   	mProgressIndicatorMaxY;
	private float	   	mProgressIndicatorMinY;
	/// <summary>
	/// Seconds since the last once-a-second check; only the remainder past 1 is kept.
	/// </summary>
	private float	   	mCurTimeS;
	private int			mPrevLayerId;
	private ClickGame  	mClickGame;
	
	// ========================================================================== //
	
	// UI Callbacks
	
	private void OnEnable()
	{
		this.closeButton.OnClick += this.HandleCloseClicked;
	}
	
	private void OnDisable()
	{
		this.closeButton.OnClick -= this.HandleCloseClicked;
	}

	private void HandleCloseClicked()
	{
		// Close the popup
		Singleton<PopupManager>.Instance.DismissPopup();
	}
	
	public override void SetData(IGuiData thePopupData)
	{
		this.mClickGame = Singleton<ClickGame>.Instance;
		
		base.SetData(thePopupData);
		
		// Get the data
		PopupDataPlanetProgress popupData = thePopupData as PopupDataPlanetProgress;
		
		this.mPlanetDef = popupData.planetDef;

		// Sprite details
		this.mTunnelOverlaySpriteHeight = tunnelOverlaySprite.GetSpriteHeight();
		this.mProgressIndicatorMaxY = this.progressIndicator.transform.localPosition.y;
		// For example, a start y of 100 and an overlay height of 200 give a lowest y of -95.
		this.mProgressIndicatorMinY = mProgressIndicatorMaxY - mTunnelOverlaySpriteHeight+5;
		
		// Keep track of prev layer
		this.mPrevLayerId = this.mClickGame.curLayerId;
		
		// Art
		tk2dSpriteCollectionData spriteCollection = Singleton<SpriteCollectionManager>.Instance.GetSpriteCollection(SpriteCollectionType.Planet);
		this.planetSprite.SetSprite(spriteCollection, spriteCollection.GetSpriteIdByName("full_planet_with_tunnel"));
		this.tunnelOverlaySprite.SetSprite(spriteCollection, spriteCollection.GetSpriteIdByName("planet_tunnel_overlay"));
		
		// Start the UI early
		this.headingLabel.text = L.Get("PlanetProgressHeading").Replace("[planet]", this.mPlanetDef.planetName);
		// RefreshUi maps curLayerId / numDiggableLayers to a fraction. Layer 25 of 100 gives 0.25,
		// which clips the overlay's top to 0.75 of its height and moves the indicator a quarter of
		// the way from top to bottom.
		this.RefreshUi();
	}
	
	// ========================================================================== //
	
	#region UI
	
	private void RefreshUi()
	{	
		// Calculate a percentage
		float percentage = (float)this.mClickGame.curLayerId / (float)this.mClickGame.planetTimeline.numDiggableLayers;
		
		// Update the tunnel sprite
		this.tunnelOverlaySprite.clipTopRight = new Vector2(1.0f,
		                                                    1.0f - percentage);
		
		// Update the position
		this.progressIndicator.transform.SetLocalPositionY(Mathf.Lerp(this.mProgressIndicatorMaxY, this.mProgressIndicatorMinY, percentage));
		
		this.UpdateDepthLabel();
	}
	
	private void UpdateDepthLabel()
	{
		// Depth is layers dug times meters per block row; 25 layers at 10 per row give 250,
		// formatted by Helpers.GetFormattedDepth.
		int depth = this.mClickGame.curLayerId * Singleton<ClickGame>.Instance.planetTimeline.metersPerBlockRow;

		this.progressIndicatorLabel.text = L.Get("PlanetProgressDescription")
			.Replace("[depth]", Helpers.GetFormattedDepth(depth));
	}

	private void Update()
	{
		this.mCurTimeS += Time.deltaTime;
		
		if (this.mCurTimeS >= 1.0f)
		{
			// Subtracting instead of zeroing keeps the leftover time, so a 1.2 s frame leaves 0.2
			// s toward the next check.
			this.mCurTimeS -= 1.0f;

			// Once-a-second updates
			if (this.mPrevLayerId != this.mClickGame.curLayerId)
			{
				this.RefreshUi();
				// Stored after the redraw so the next check compares against the layer just shown.
				this.mPrevLayerId = this.mClickGame.curLayerId;
			}
		}
	}

	#endregion
	
	protected override void OnDestroy() 
	{
		base.OnDestroy();
	}
}
