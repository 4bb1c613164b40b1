using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The popup that offers a potion for gold: Confirm buys it, Close gives up.
/// </summary>
public class BuyConsumablesWindow : MonoBehaviour
{
	private static BuyConsumablesWindow instance;

	[SerializeField] private GameObject window;

	[SerializeField] private Image icon;

	[SerializeField] private Text nameText;

	[SerializeField] private Text descriptionText;

	[SerializeField] private Text priceText;

	[SerializeField] private Button confirmButton;

	[SerializeField] private Button closeButton;

	private Action onConfirm;

	private Action onClose;

	void Awake()
	{
		Register();
		confirmButton.onClick.AddListener(Confirm);
		closeButton.onClick.AddListener(Close);
	}

	/// <summary>Makes this popup the one that its class's Show opens.</summary>
	protected virtual void Register()
	{
		instance = this;
	}

	public static void Show(Sprite icon, string name, string description, int price, Action onConfirm, Action onClose)
	{
		Open(instance, icon, name, description, price, onConfirm, onClose);
	}

	protected static void Open(BuyConsumablesWindow popup, Sprite icon, string name, string description, int price, Action onConfirm, Action onClose)
	{
		popup.icon.sprite = icon;
		popup.nameText.text = name;
		popup.descriptionText.text = description;
		popup.priceText.text = price.ToString();
		popup.onConfirm = onConfirm;
		popup.onClose = onClose;
		popup.window.SetActive(true);
	}

	private void Confirm()
	{
		window.SetActive(false);
		onConfirm();
	}

	/// <summary>
	/// onClose runs only when the player closes the popup without buying (or watching).
	/// </summary>
	private void Close()
	{
		window.SetActive(false);
		onClose();
	}
}
