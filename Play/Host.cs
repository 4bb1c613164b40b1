using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's part: each command stands for the player's touches or the passing of time, and
/// runs the frames that follow. The commands: wait S, tap [PATH], show [PATH], quit.
/// </summary>
public class Host
{
	public const float FrameTime = 1f / 30f;

	private readonly TextWriter output;

	public Host(TextWriter output)
	{
		this.output = output;
	}

	/// <summary>
	/// Runs one command; false once the player has quit.
	/// </summary>
	public bool Run(string line)
	{
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string argument = words.Length > 1 ? words[1].Trim() : null;
		switch (words.Length > 0 ? words[0] : string.Empty)
		{
			case "":
				break;
			case "wait":
				Wait(float.Parse(argument, CultureInfo.InvariantCulture));
				break;
			case "tap":
				Tap(argument);
				break;
			case "show":
				Show(argument);
				break;
			case "quit":
				// Unity writes PlayerPrefs when the player quits.
				PlayerPrefs.Save();
				return false;
			default:
				output.WriteLine("unknown command: " + words[0]);
				break;
		}
		return true;
	}

	/// <summary>
	/// Runs S seconds of game time at a fixed 30 frames a second.
	/// </summary>
	public void Wait(float seconds)
	{
		int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
		for (int i = 0; i < frames; i++)
		{
			Engine.Frame(FrameTime);
		}
	}

	/// <summary>
	/// Touches the screen, on the UI element at the path when one is given, and runs a frame.
	/// </summary>
	private void Tap(string path)
	{
		Engine.Touch();
		if (path != null)
		{
			GameObject target = Find(path);
			if (target == null)
			{
				output.WriteLine("nothing active at " + path);
			}
			else if (!Press(target))
			{
				output.WriteLine(path + " takes no touch");
			}
		}
		Engine.Frame(FrameTime);
	}

	private static bool Press(GameObject target)
	{
		Graphic graphic = target.GetComponent<Graphic>();
		Button button = target.GetComponent<Button>();
		if ((graphic != null && !graphic.raycastTarget) || button == null || !button.isActiveAndEnabled || !button.IsInteractable())
		{
			return false;
		}
		button.onClick.Invoke();
		return true;
	}

	/// <summary>
	/// The active object at a path of names from a root of the scene, such as "HUD/Joystick".
	/// </summary>
	public static GameObject Find(string path)
	{
		string[] names = path.Split('/', 2);
		foreach (GameObject root in Engine.Roots)
		{
			if (root.name == names[0])
			{
				Transform found = names.Length > 1 ? root.transform.Find(names[1]) : root.transform;
				if (found != null && found.gameObject.activeInHierarchy)
				{
					return found.gameObject;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Prints the active objects under the path, or the whole scene, with what a player sees of them.
	/// </summary>
	private void Show(string path)
	{
		if (path == null)
		{
			foreach (GameObject root in Engine.Roots)
			{
				Print(root, 0);
			}
			return;
		}
		GameObject target = Find(path);
		if (target == null)
		{
			output.WriteLine("nothing active at " + path);
			return;
		}
		Print(target, 0);
	}

	private void Print(GameObject go, int depth)
	{
		List<string> seen = new List<string> { go.name };
		Text text = go.GetComponent<Text>();
		if (text != null && text.enabled)
		{
			seen.Add("\"" + text.text + "\"");
		}
		Image image = go.GetComponent<Image>();
		if (image != null && image.enabled)
		{
			seen.Add("[image]");
		}
		Button button = go.GetComponent<Button>();
		if (button != null && button.enabled && button.IsInteractable() && (image == null || image.raycastTarget))
		{
			seen.Add("[button]");
		}
		output.WriteLine(new string(' ', depth * 2) + string.Join(" ", seen));
		for (int i = 0; i < go.transform.childCount; i++)
		{
			GameObject child = go.transform.GetChild(i).gameObject;
			if (child.activeSelf)
			{
				Print(child, depth + 1);
			}
		}
	}
}
