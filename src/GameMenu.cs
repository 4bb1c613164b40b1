using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The game's menu: windows open over the HUD one on another, OnBack closes the one on top, and
/// OnRestart starts the scene again.
/// </summary>
public class GameMenu : MonoBehaviour
{
	/// <summary>
	/// What the window on top shows; Game when none is open.
	/// </summary>
	public enum State
	{
		Game,
		Character,
		Market,
		Levels
	}

	public static GameMenu Instance;

	/// <summary>
	/// The panel of the player's HUD that other panels are put in.
	/// </summary>
	public GameObject userPanel;

	[SerializeField] private GameObject levelsWindow;

	[SerializeField] private GameObject continuesWindow;

	[SerializeField] private GameObject endGameWindow;

	private readonly List<GameObject> windows = new List<GameObject>();

	private readonly List<State> states = new List<State>();

	public State state
	{
		get
		{
			return states.Count > 0 ? states[states.Count - 1] : State.Game;
		}
	}

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		if (NPCEventMaster.Instance)
		{
			NPCEventMaster.Instance.OnNPCDied += OnNPCDied;
		}
	}

	void OnDestroy()
	{
		if (NPCEventMaster.Instance)
		{
			NPCEventMaster.Instance.OnNPCDied -= OnNPCDied;
		}
	}

	/// <summary>
	/// The hero's death opens the continues window while he has continues left, and the end of the
	/// game when he has none.
	/// </summary>
	private void OnNPCDied(GameObject source, CharLife dead)
	{
		if (dead.CompareTag("Player"))
		{
			Open(dead.Continues > 0 ? continuesWindow : endGameWindow, State.Game);
		}
	}

	public void OpenLevels()
	{
		Open(levelsWindow, State.Levels);
	}

	public void OpenEndGame()
	{
		Open(endGameWindow, State.Game);
	}

	/// <summary>
	/// Opens the window on top of the others; a window already open stays where it is.
	/// </summary>
	public void Open(GameObject window, State windowState)
	{
		if (windows.Contains(window))
		{
			return;
		}
		window.SetActive(true);
		windows.Add(window);
		states.Add(windowState);
	}

	/// <summary>
	/// Closes the window on top.
	/// </summary>
	public void OnBack()
	{
		if (windows.Count == 0)
		{
			return;
		}
		windows[windows.Count - 1].SetActive(false);
		windows.RemoveAt(windows.Count - 1);
		states.RemoveAt(states.Count - 1);
	}

	public void OnRestart()
	{
		SceneManager.LoadScene(0);
	}
}
