/*
 * Runs a clickable earthworm's life. Enabling it subscribes to clicks and plays appear; when
 * appear completes, idle plays and Update counts five seconds before playing disappear. A click
 * plays disappear at once and, 0.1 seconds later, drops diamonds or coins according to the flag
 * set by SetDropDiamonds. Completing disappear kills the finger tween and hands the object to
 * Recycle. ShowTutorial runs a bouncing finger pointer, which KillFingerTween stops and resets.
 */
using DG.Tweening;
using UnityEngine;

public class Earthworm : SpineCharacterBase
{
	#region Unity Methods

	const float SECONDS_TO_WAIT_BEFORE_GOING_BACK_INTO_GROUND = 5f;
	public tk2dUIItem uiItem;
	public tk2dSprite fingerPointerSprite;
	float mCurTimeS;
	bool mIdleTimerRunning;
	bool mClickable;
	float mFingerStartY;
	Tween mFingerTween;
	bool mDropDiamonds;

	void OnEnable()
	{
		uiItem.OnClick += HandleClick;
		UpdateSortingOrder();
		PlayAnimation(EarthwormAnimationType.Appear, false);
		mClickable = true;
	}
	
	void OnDisable()
	{
		uiItem.OnClick -= HandleClick;
	}

	void HandleClick()
	{
		if (!mClickable)
		{
			return;
		}
		
		KillFingerTween();
		SoundEffect.Play("squish_earthworm");
		
		// The drop is deferred by 0.1 s, and the lambda reads mDropDiamonds and the position when
		// it runs, not at click time.
		Singleton<ClickGame>.Instance.CallActionDelayed(() =>
		{
			if (mDropDiamonds)
			{
				double numDiamonds = Singleton<ClickGame>.Instance.player.ReadStat(PlayerStatType.EarthwormDiamondDropNumDiamonds);
				// The count is capped at five: a stat of 8 drops 5 diamonds, and a stat of 3 drops
				// 3.
				if (numDiamonds > 5)
				{
					numDiamonds = 5;
				}
				Singleton<ClickGame>.Instance.CreateItemDrops(ItemDropType.DIAMOND, numDiamonds, transform.localPosition, true);
				Singleton<PlayerDataManager>.Instance.IncrementNumEarthwormsDroppedDiamonds();
			}
			else
			{
				// Math.Round on a double rounds halves to even, and the floor below keeps a
				// payout: 0.4 rounds to 0 and is then raised to 1.
				double coinAmount = System.Math.Round((Singleton<ClickGame>.Instance.dirtLayerLogic.moneyRawValueNoObsidianOrFinalLayerInAreaMultipliers));
				
				if (coinAmount < 1)
				{
					coinAmount = 1;
				}
				
				Singleton<ClickGame>.Instance.CreateItemDrops(ItemDropType.COIN, coinAmount, transform.localPosition, true);
			}
		}, .1f);
		PlayAnimation(EarthwormAnimationType.Disappear, false);
		mIdleTimerRunning = false;
		mClickable = false;
		Singleton<PlayerDataManager>.Instance.ModifyStat(GameStatType.EARTHWORMS_CLICKED, 1);
	}

	protected override void Awake()
	{
		base.Awake();
		AddAnimation(EarthwormAnimationType.Appear);
		AddAnimation(EarthwormAnimationType.Idle, true);
		AddAnimation(EarthwormAnimationType.Disappear);
	}
	
	void Start()
	{
		// This is subscribed once in Start, so a reused object keeps one completion handler, while
		// the click handler is re-added on each enable.
		mSkeletonAnimation.state.Complete += AnimationCompleteCB;
	}

	protected override void AnimationCompleteCB(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		switch (mCurAnimName)
		{
		case EarthwormAnimationType.Appear:
			mIdleTimerRunning = true;
			mCurTimeS = 0;
			PlayAnimation(EarthwormAnimationType.Idle, false);
			break;
			
		case EarthwormAnimationType.Disappear:
			KillFingerTween();
			this.Recycle();
			break;
		}
	}
	
	void Update()
	{
		if (!mIdleTimerRunning)
		{
			return;
		}
		
		mCurTimeS += Time.deltaTime;
		
		if (mCurTimeS >= SECONDS_TO_WAIT_BEFORE_GOING_BACK_INTO_GROUND)
		{
			PlayAnimation(EarthwormAnimationType.Disappear, false);
			mIdleTimerRunning = false;
		}
	}

	#endregion
	
	public void ShowTutorial(bool showTutorial)
	{
		if (showTutorial)
		{
			fingerPointerSprite.gameObject.SetActive(true);
			mFingerStartY = fingerPointerSprite.transform.localPosition.y;
			// Moves the finger 12 units down over 0.4 s; 24 yoyo loops make 12 down-and-up trips,
			// about 9.6 s after the 0.3 s delay.
			mFingerTween = fingerPointerSprite.transform.DOLocalMoveY(mFingerStartY - 12, .4f).SetLoops(24, LoopType.Yoyo).SetDelay(.3f);
		}
		else
		{
			fingerPointerSprite.gameObject.SetActive(false);
		}
	}
	
	public void SetDropDiamonds(bool dropDiamonds)
	{
		mDropDiamonds = dropDiamonds;
	}
	
	void KillFingerTween()
	{
		if (mFingerTween != null)
		{
			mFingerTween.Kill();
			mFingerTween = null;
			fingerPointerSprite.transform.SetLocalPositionY(mFingerStartY);
			fingerPointerSprite.gameObject.SetActive(false);
		}
	}
}
