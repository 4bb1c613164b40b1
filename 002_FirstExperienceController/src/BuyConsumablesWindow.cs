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
		instance = this;
		confirmButton.onClick.AddListener(Confirm);
		closeButton.onClick.AddListener(Close);
	}

	public static void Show(Sprite icon, string name, string description, int price, Action onConfirm, Action onClose)
	{
		instance.icon.sprite = icon;
		instance.nameText.text = name;
		instance.descriptionText.text = description;
		instance.priceText.text = price.ToString();
		instance.onConfirm = onConfirm;
		instance.onClose = onClose;
		instance.window.SetActive(true);
	}

	private void Confirm()
	{
		window.SetActive(false);
		onConfirm();
	}

	/// <summary>
	/// onClose runs only when the player closes the popup without buying.
	/// </summary>
	private void Close()
	{
		window.SetActive(false);
		onClose();
	}
}
