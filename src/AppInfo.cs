using UnityEngine;

/// <summary>
/// The application's state shared by the game, such as its pause.
/// </summary>
public class AppInfo : MonoBehaviour
{
	public static AppInfo Instance;

	private bool pause;

	/// <summary>
	/// The game pause: game time stands still while it is set, and unscaled time goes on.
	/// </summary>
	public bool Pause
	{
		get
		{
			return pause;
		}
		set
		{
			pause = value;
			Time.timeScale = pause ? 0f : 1f;
		}
	}

	void Awake()
	{
		Instance = this;
	}
}
