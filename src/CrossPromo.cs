using UnityEngine;

/// <summary>
/// The cross-promotion settings: whether the "more apps" panel is on (the PlayerPrefs key
/// UseCrossPromo; on unless it holds 0), the app's id on the promotion server and its platform.
/// </summary>
public static class CrossPromo
{
	private const string useCrossPromoKey = "UseCrossPromo";

	private const string appId = "1";

	public static bool GetUseCrossPromoStatic()
	{
		return PlayerPrefs.GetInt(useCrossPromoKey, 1) != 0;
	}

	public static string GetAppIdStatic()
	{
		return appId;
	}

	public static string GetCurrentPlatform()
	{
		#if UNITY_IOS
		return "ios";
		#else
		return "android";
		#endif
	}
}
