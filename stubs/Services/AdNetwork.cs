// Stand-in for the ad network: a rewarded video is ready (unless a test takes it away) and plays to the end at once.
using System;

public static class AdNetwork
{
	static bool sReady = true;

	public static bool isRewardedVideoReady
	{
		get { return sReady; }
	}

	public static void SetRewardedVideoReadyForTest(bool ready)
	{
		sReady = ready;
	}

	// Reports watched (true) when a video was ready, else false.
	public static void ShowRewardedVideo(Action<bool> onFinished)
	{
		onFinished(sReady);
	}
}
