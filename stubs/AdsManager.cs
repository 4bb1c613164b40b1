// Stand-in for the ad network behind the game's AdsManager. No ad is ever ready here, so the game
// takes its no-ad path; only a test's own call to LoadRewardedVideo makes one video ready.
using System;

public class AdsManager
{
	private static AdsManager instance;

	private bool rewardedVideoReady;

	public static AdsManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new AdsManager();
			}
			return instance;
		}
	}

	public static bool IsReadyRewardedVideoStatic()
	{
		return Instance.IsReadyRewardedVideo();
	}

	public bool IsReadyInterstitial()
	{
		return false;
	}

	public void ShowInterstitial()
	{
	}

	/// <summary>
	/// For tests only: one rewarded video has loaded, and the next show plays it to the end.
	/// </summary>
	public void LoadRewardedVideo()
	{
		rewardedVideoReady = true;
	}

	public bool IsReadyRewardedVideo()
	{
		return rewardedVideoReady;
	}

	/// <summary>
	/// Plays the ready video and, once it is watched to the end, calls onRewarded; with no video
	/// ready nothing is shown and onRewarded never runs.
	/// </summary>
	public void ShowRewardedVideo(Action onRewarded)
	{
		if (!rewardedVideoReady)
		{
			return;
		}
		rewardedVideoReady = false;
		onRewarded();
	}
}
