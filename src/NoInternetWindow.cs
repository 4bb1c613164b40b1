using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The window the game opens when it can get no video: Retry tries again, Close gives up.
/// </summary>
public class NoInternetWindow : MonoBehaviour
{
	private static NoInternetWindow instance;

	[SerializeField] private GameObject window;

	[SerializeField] private Button retryButton;

	[SerializeField] private Button closeButton;

	private Action onRetry;

	private Action onClose;

	void Awake()
	{
		instance = this;
		retryButton.onClick.AddListener(Retry);
		closeButton.onClick.AddListener(Close);
	}

	/// <summary>
	/// Opens the window; onClose may be null.
	/// </summary>
	public static void Show(Action onRetry, Action onClose)
	{
		instance.onRetry = onRetry;
		instance.onClose = onClose;
		instance.window.SetActive(true);
	}

	private void Retry()
	{
		window.SetActive(false);
		onRetry();
	}

	private void Close()
	{
		window.SetActive(false);
		if (onClose != null)
		{
			onClose();
		}
	}
}
