using System;
using UnityEngine;

/// <summary>
/// Base of the ad mediation layer; the live instance is reached through the static manager.
/// </summary>
public abstract class AdMediationManagerBase : MonoBehaviour
{
	/// <summary>
	/// The one instance, made through Singleton when none lives yet.
	/// </summary>
	public static AdMediationManagerBase manager
	{
		get
		{
			return Singleton<AdMediationManagerBase>.Instance;
		}
	}

	public abstract bool isAdAvailable { get; }

	/// <summary>
	/// Plays a rewarded video; onComplete(giveReward) is true when the video was watched.
	/// </summary>
	public abstract void PlayIncentivizedVideo(Action<bool> onComplete);
}
