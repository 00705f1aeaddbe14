using System;
using UnityEngine;

/// <summary>
/// Base of the ad mediation layer; the live instance is reached through the static manager.
/// </summary>
public abstract class AdMediationManagerBase : MonoBehaviour
{
	private static AdMediationManagerBase mManager;

	/// <summary>
	/// The instance that woke last; made through Singleton when none lives yet.
	/// </summary>
	public static AdMediationManagerBase manager
	{
		get
		{
			if (mManager == null)
			{
				return Singleton<AdMediationManagerBase>.Instance;
			}
			return mManager;
		}
	}

	public abstract bool isAdAvailable { get; }

	/// <summary>
	/// Plays a rewarded video; onComplete(giveReward) is true when the video was watched.
	/// </summary>
	public abstract void PlayIncentivizedVideo(Action<bool> onComplete);

	protected virtual void Awake()
	{
		mManager = this;
	}

	protected virtual void OnDestroy()
	{
		if (mManager == this)
		{
			mManager = null;
		}
	}
}
