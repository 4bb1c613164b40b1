using UnityEngine;

/// <summary>
/// The character window, with the hero's potions, and the market that opens over it.
/// </summary>
public class CharacterMenu : MonoBehaviour
{
	public static CharacterMenu Instance;

	[SerializeField] private GameObject characterWindow;

	[SerializeField] private GameObject marketWindow;

	void Awake()
	{
		Instance = this;
	}

	public void Open()
	{
		GameMenu.Instance.Open(characterWindow, GameMenu.State.Character);
	}

	/// <summary>
	/// Opens the market at once, over the character window.
	/// </summary>
	public void DirtyOpenMarket()
	{
		Open();
		GameMenu.Instance.Open(marketWindow, GameMenu.State.Market);
	}
}
