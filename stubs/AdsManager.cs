// Stand-in for the ad network behind the game's AdsManager. No ad is ever ready here, so the game
// takes its no-ad path.
public class AdsManager
{
	private static AdsManager instance;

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

	public bool IsReadyInterstitial()
	{
		return false;
	}

	public void ShowInterstitial()
	{
	}
}
