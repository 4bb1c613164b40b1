using System;
using UnityEngine;

/// <summary>
/// The popup that offers a potion for a rewarded video instead of gold: Confirm shows the video,
/// Close gives up.
/// </summary>
public class BuyConsumablesWindowAds : BuyConsumablesWindow
{
	private static BuyConsumablesWindowAds instance;

	protected override void Register()
	{
		instance = this;
	}

	public static new void Show(Sprite icon, string name, string description, int price, Action onConfirm, Action onClose)
	{
		Open(instance, icon, name, description, price, onConfirm, onClose);
	}
}
