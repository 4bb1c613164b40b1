using UnityEngine;

/// <summary>
/// The HUD's alert that the hero's flight energy is low.
/// </summary>
public class LowEnergyAllertPanel : MonoBehaviour
{
	private static LowEnergyAllertPanel instance;

	[SerializeField] private GameObject panel;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Shows the alert, when the HUD has one, whatever else is on screen.
	/// </summary>
	public static void ShowLowEnergyAllertPanelForce()
	{
		if (instance != null)
		{
			instance.panel.SetActive(true);
		}
	}
}
