/*
 * Drives the hero's Spine character. Awake adds the dig, idle and sleep animations and collects
 * the extra sprites, and Start hooks animation completion, sorts the sprites and plays idle. The
 * Gold skin is applied both at Start and whenever a starter pack is bought while the hero is
 * enabled.
 */
using UnityEngine;
using Spine;

public class Hero : SpineCharacterBase 
{
	#region Unity Methods
	
	DiggerExtraSprite[] mExtraSprites;
	
	void OnEnable()
	{
		PlayerDataManager.OnStarterPackPurchased += HandleStarterPackPurchased;
	}
	
	void OnDisable()
	{
		PlayerDataManager.OnStarterPackPurchased -= HandleStarterPackPurchased;
	}
	
	void HandleStarterPackPurchased()
	{
		mSkeletonAnimation.skeleton.SetSkin("Gold");
	}

	protected override void Awake()
	{
		base.Awake();
		AddAnimation(HeroAnimationType.Dig, false, HeroAnimationType.Idle);
		AddAnimation(HeroAnimationType.Idle, true);
		AddAnimation(HeroAnimationType.Sleep, true);
		mExtraSprites = gameObject.GetComponentsInChildren<DiggerExtraSprite>();
	}
	
	void Start()
	{
		mSkeletonAnimation.state.Complete += AnimationCompleteCB;
		
		if (Singleton<PlayerDataManager>.Instance.starterPackPurchased)
		{
			mSkeletonAnimation.skeleton.SetSkin("Gold");
		}
		
		UpdateSortingOrder();
		PlayAnimation(HeroAnimationType.Idle, true);
	}

	#endregion
	
	public void PlayDigAnimation()
	{
		// A dig that is already playing restarts from its beginning instead of being replayed
		// through PlayAnimation.
		if (mCurAnimName.Equals(HeroAnimationType.Dig))
		{
			RestartAnimation();
		}
		else
		{
			PlayAnimation(HeroAnimationType.Dig, true);
		}
	}
	
	public void PlaySleepAnimation()
	{
		PlayAnimation(HeroAnimationType.Sleep, false);
	}
	
	public void UpdateExtraSpritesSortingOrder()
	{
		for (int i = 0; i < mExtraSprites.Length; i++)
		{
			mExtraSprites[i].UpdateSortingOrder();
		}
	}
}
