using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Popup that plays the core sample comic.
/// </summary>
public class PopupCoreSampleComic : PopupBase
{
	public tk2dSpriteFromTexture comicSprite1;
	public tk2dSpriteFromTexture comicSprite2;
	public GameObject coreSampleInfoGameObject;
	
	// State
	private Action mOnComicClosedCB;
	private tk2dSlicedSprite mClickShield;
	private tk2dUIItem mClickShieldUiItem;
	private bool mAllowClickToClose;
	
	// ========================================================================== //
	
	#region Public
	
	public override void SetData(IGuiData thePopupData)
	{
		base.SetData(thePopupData);
		
		// Always hide by default
		coreSampleInfoGameObject.SetActive(false);
		
		// Set the texture densities
		comicSprite1.spriteCollectionSize.pixelsPerMeter = Constants.TEXTURE_QUALITY;
		comicSprite2.spriteCollectionSize.pixelsPerMeter = Constants.TEXTURE_QUALITY;
		
		// Load the textures manually
		Texture tex1 = Resources.Load(string.Format("{0}x/comic_coresample_1", Constants.TEXTURE_QUALITY)) as Texture;
		Texture tex2 = Resources.Load(string.Format("{0}x/comic_coresample_2", Constants.TEXTURE_QUALITY)) as Texture;
		comicSprite1.texture = tex1;
		comicSprite2.texture = tex2;

		// Update mesh
		comicSprite1.ForceBuild();
		comicSprite2.ForceBuild();
		
		// Create the click shield
		CreateClickShield();
		// The shield is unsubscribed in OnDestroy, so the handler lives as long as this popup.
		mClickShieldUiItem.OnClick += this.ClickShieldClicked;
		
		// Wait a frame for things to initialize
		this.CallActionDelayed(() =>
		                       {
			// Set the position of the info
			float LOCATION_OF_COMIC = 175f;

			// The info block sits 150 units below the comic's top edge, centred horizontally;
			// LOCATION_OF_COMIC is measured down from the top of the screen.
			coreSampleInfoGameObject.transform.SetPositionXY(Helpers.ScreenExtentsWidth / 2,
			                                                 Helpers.ScreenExtentsHeight - LOCATION_OF_COMIC - 150);

			// Figure out where the sprites should go
			float comicSprite1Width = comicSprite1.texture.width / Constants.TEXTURE_QUALITY;
			// Texture pixels divided by the quality factor gives world units, matching the
			// pixelsPerMeter set above; a 700px texture at quality 2 is 350 units wide.
			float comicSprite2Width = comicSprite2.texture.width / Constants.TEXTURE_QUALITY;
			
			// Set the locations
			comicSprite1.transform.SetPositionXY(-comicSprite1Width / 2,
			                                     Helpers.ScreenExtentsHeight - LOCATION_OF_COMIC);
			// Both panels start fully off screen, the first past the left edge and the second past
			// the right, so each slides inward.
			comicSprite2.transform.SetPositionXY(Helpers.ScreenExtentsWidth + comicSprite2Width / 2,
			                                     Helpers.ScreenExtentsHeight - LOCATION_OF_COMIC);
			
			// Setup the animations
			DG.Tweening.Sequence sequence = DOTween.Sequence();
			
			// Total sequence runs 0.8 + 1 + 0.8 + 1 + 1 = 4.6 seconds before clicks can close the
			// comic.
			float ANIM_TIME = 0.8f;
			
			// First comic
			sequence.Append(comicSprite1.transform.DOMoveX(comicSprite1Width / 2 + 4, ANIM_TIME).SetEase(Ease.InQuad));
			
			// Pause and let it be seen
			sequence.AppendInterval(1.0f);
			
			// Second comic
			sequence.Append(comicSprite2.transform.DOMoveX(Helpers.ScreenExtentsWidth - comicSprite2Width / 2 - 4, ANIM_TIME).SetEase(Ease.InQuad));
			
			// Pause and let it be seen
			sequence.AppendInterval(1.0f);
			
			// Show the info
			sequence.AppendCallback(() =>
			                        {
				this.coreSampleInfoGameObject.SetActive(true);
			});		
			
			// Pause and let it be seen
			sequence.AppendInterval(1.0f);

			// Let the player click out
			sequence.AppendCallback(this.ComicSequenceCompleteCB);	
		});
	}
	
	#endregion
	
	
	// ========================================================================== //
	
	#region Controls
	
	private void ComicSequenceCompleteCB()
	{
		this.mAllowClickToClose = true;
	}
	
	private void ClickShieldClicked()
	{
		// Clicks during the slide-in animation are ignored so the player sees the whole comic.
		if (!this.mAllowClickToClose)
		{
			return;
		}
		
		// Let the listener know
		if (this.mOnComicClosedCB != null)
		{
			this.mOnComicClosedCB();
		}
		
		// Close the popup
		Singleton<PopupManager>.Instance.DismissPopup();
	}

	private void CreateClickShield()
	{
		var clickShieldPrefab = Resources.Load("PopupDarknessOverlay") as GameObject;
		var clickShieldObj = Instantiate(clickShieldPrefab);
		
		this.mClickShield = clickShieldObj.GetComponent<tk2dSlicedSprite>();
		// Four units larger than the screen and shifted by -2 below, so it overhangs every edge by
		// two units and no gap lets a click through.
		this.mClickShield.dimensions = new Vector2(Helpers.ScreenExtentsWidth + 4, Helpers.ScreenExtentsHeight + 4);
		this.mClickShield.SortingOrder = 10;
		// Fully transparent: it only catches clicks and does not darken the comic.
		this.mClickShield.color = Color.clear;
		
		// Move it a little bit
		this.mClickShield.transform.position = new Vector3(-2, -2, -7);
		
		this.mClickShieldUiItem = this.mClickShield.GetComponent<tk2dUIItem>();
	}
	
	#endregion
	

	// ========================================================================== //
	
	#region Clean Up
	
	protected override void OnDestroy() 
	{
		base.OnDestroy();
		this.mOnComicClosedCB = null;

		// The shield is instantiated outside this popup's hierarchy, so it must be destroyed
		// explicitly or it would outlive the popup.
		if (mClickShield != null)
		{
			Destroy(mClickShield.gameObject);
		}
		if (mClickShieldUiItem != null)
		{
			mClickShieldUiItem.OnClick -= this.ClickShieldClicked;
		}
	}
	
	#endregion

}
