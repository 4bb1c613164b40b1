using UnityEngine;

/// <summary>
/// Shows interstitial ads, and counts the seconds that the game has stood paused, so that analytics
/// can report the play time without them.
/// </summary>
public class TestPause : MonoBehaviour
{
	public static TestPause Instance;

	/// <summary>
	/// Whole seconds spent with the game paused (time scale 0) since the start.
	/// </summary>
	public static int PauseTime;

	private float pausedSeconds;

	void Awake()
	{
		Instance = this;
		PauseTime = 0;
	}

	void Update()
	{
		if (Time.timeScale == 0f)
		{
			pausedSeconds += Time.unscaledDeltaTime;
			PauseTime = (int)pausedSeconds;
		}
	}

	public void ShowIntestitialAds()
	{
		if (AdsManager.Instance.IsReadyInterstitial())
		{
			AdsManager.Instance.ShowInterstitial();
		}
	}
}
