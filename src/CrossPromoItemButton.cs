using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A button of the "more apps" panel: one promoted app's icon and name. A click opens the app's
/// deeplink and reports it.
/// </summary>
public class CrossPromoItemButton : MonoBehaviour
{
	[SerializeField] private Image icon;

	public Text appName;

	private string deeplink;

	public void UpData(Sprite icon, string deeplink, string appName, string companyId, string promoAppId)
	{
		this.icon.sprite = icon;
		this.deeplink = deeplink;
		this.appName.text = appName;
	}

	/// <summary>
	/// The button's onClick.
	/// </summary>
	public void OnClick()
	{
		Application.OpenURL(deeplink);
		MediatorUnityAnalytics.CrossPromoClickIcon(appName.text);
	}
}
