using UnityEngine;

/// <summary>
/// The player's state as the HUD needs it: the layout the HUD should show.
/// </summary>
public class PlayerState : MonoBehaviour
{
	public static PlayerState Instance;

	public UIPanelState NeededUIPanel { get; set; }

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Turns universal into the layout of the player's state: the hero on foot, the character's HUD.
	/// </summary>
	public void UpdateNeededPanel()
	{
		if (NeededUIPanel == UIPanelState.universal)
		{
			NeededUIPanel = UIPanelState.character;
		}
	}
}
