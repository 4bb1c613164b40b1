using System;
using System.IO;
using StandIn;
using UnityEngine;
using Xunit;

// The engine stand-in holds one scene for the whole process, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh start of the game for one test: its own PlayerPrefs file, the scene that Play builds,
/// and the host's commands, with what the game prints.
/// </summary>
public sealed class Play : IDisposable
{
	private readonly StringWriter output = new StringWriter();
	private readonly TextWriter console = Console.Out;
	private readonly Host host;

	public readonly string PrefsFile = Path.GetTempFileName();

	public Play()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", PrefsFile);
		Console.SetOut(output);
		host = new Host(output);
		Start();
	}

	/// <summary>
	/// A start of a player who has finished the tutorial, whose pause would hold the game, with
	/// these other saved values.
	/// </summary>
	public static Play Returning(params (string key, int value)[] prefs)
	{
		Play play = new Play();
		PlayerPrefs.SetInt("TutorialNumber0", 1);
		foreach ((string key, int value) in prefs)
		{
			PlayerPrefs.SetInt(key, value);
		}
		PlayerPrefs.Save();
		play.Start();
		return play;
	}

	/// <summary>
	/// Starts the game again, as a new run with the same PlayerPrefs file.
	/// </summary>
	public void Start()
	{
		Engine.Reset();
		Engine.SceneLoader = GameScene.Build;
		Engine.LoadScene(GameScene.Build);
	}

	/// <summary>
	/// Runs the commands and returns what the game printed meanwhile.
	/// </summary>
	public string Run(params string[] commands)
	{
		output.GetStringBuilder().Clear();
		foreach (string command in commands)
		{
			host.Run(command);
		}
		return output.ToString();
	}

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(PrefsFile);
	}
}
