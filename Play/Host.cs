using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// The player's part: each command stands for the player's touches or the passing of time, and
/// runs the frames that follow. The commands: wait S, tap [PATH], key NAME, axis NAME VALUE, press NAME,
/// release NAME, send PATH METHOD [ARG], state PATH enter|exit [STATE [LAYER]], scroll PATH VALUE, show [PATH], quit.
/// </summary>
public class Host
{
	public const float FrameTime = 1f / 30f;

	private readonly TextWriter output;

	public Host(TextWriter output)
	{
		this.output = output;
		// Unless WWW_HOSTS says otherwise, the promotion server's host is its replacement's place on
		// this machine, so that no run asks outside for it.
		if (Environment.GetEnvironmentVariable("WWW_HOSTS") == null)
		{
			Environment.SetEnvironmentVariable("WWW_HOSTS", "promo-service.example=" + (Environment.GetEnvironmentVariable("PROMO_SERVER") ?? "127.0.0.1:8765"));
		}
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
			case "key":
				// A keyboard key, such as M: pressed in the next frame, which runs.
				KeyCode key;
				if (Enum.TryParse(argument, out key))
				{
					Engine.PressKey(key);
					Engine.Frame(FrameTime);
				}
				else
				{
					output.WriteLine("unknown key: " + argument);
				}
				break;
			case "axis":
				Axis(argument);
				break;
			case "press":
				Press(argument);
				break;
			case "release":
				// A virtual button let go of: up in the next frame, which runs.
				CrossPlatformInputManager.SetButtonUp(argument);
				Engine.Frame(FrameTime);
				break;
			case "send":
				Send(argument);
				break;
			case "state":
				State(argument);
				break;
			case "scroll":
				Scroll(argument);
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
	/// Holds a virtual joystick axis, such as Vertical, at a value from -1 to 1, until the next axis command.
	/// </summary>
	private void Axis(string argument)
	{
		string[] words = (argument ?? string.Empty).Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float value;
		if (words.Length < 2 || !float.TryParse(words[words.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
		{
			output.WriteLine("usage: axis NAME VALUE");
			return;
		}
		// A name may hold spaces, such as Mouse X.
		CrossPlatformInputManager.SetAxis(string.Join(" ", words, 0, words.Length - 1), value);
	}

	/// <summary>
	/// A virtual button, such as Jump, pressed (down in the next frame, which runs) and held until
	/// released. A button still held is first let go of, as a finger lifts before it touches again.
	/// </summary>
	private void Press(string name)
	{
		if (CrossPlatformInputManager.GetButton(name))
		{
			CrossPlatformInputManager.SetButtonUp(name);
			Engine.Frame(FrameTime);
		}
		CrossPlatformInputManager.SetButtonDown(name);
		Engine.Frame(FrameTime);
	}

	/// <summary>
	/// An engine message with an optional argument (a number, a word, or the path of an object of the
	/// scene) to the object at the path, as the animation system sends animation events; a frame runs.
	/// </summary>
	private void Send(string argument)
	{
		string[] words = (argument ?? string.Empty).Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		GameObject target = words.Length >= 2 ? Find(words[0]) : null;
		if (target == null)
		{
			output.WriteLine(words.Length < 2 ? "usage: send PATH METHOD [ARG]" : "nothing active at " + words[0]);
			return;
		}
		float number;
		object value = words.Length < 3 ? null
			: float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? number : words[2];
		GameObject sceneObject = value is string ? Find((string)value) : null;
		if (sceneObject != null)
		{
			// A message whose argument is an object of the scene: a receiver that takes a component
			// gets that object's component of its type.
			foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>())
			{
				foreach (MethodInfo method in behaviour.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					Type type = method.GetParameters().Length == 1 ? method.GetParameters()[0].ParameterType : null;
					if (method.Name == words[1] && type != null && typeof(Component).IsAssignableFrom(type) && sceneObject.GetComponent(type) != null)
					{
						method.Invoke(behaviour, new object[] { sceneObject.GetComponent(type) });
					}
				}
			}
		}
		else
		{
			target.SendMessage(words[1], value, SendMessageOptions.DontRequireReceiver);
		}
		Engine.Frame(FrameTime);
	}

	/// <summary>
	/// Enters a state of the animator at the path (by default its first state with behaviours; on
	/// layer 0 unless a layer is given), or exits the entered one, with the callbacks of the state's
	/// behaviours; a frame runs.
	/// </summary>
	private void State(string argument)
	{
		string[] words = (argument ?? string.Empty).Split(' ', StringSplitOptions.RemoveEmptyEntries);
		GameObject target = words.Length >= 2 ? Find(words[0]) : null;
		Animator animator = target != null ? target.GetComponent<Animator>() : null;
		if (animator == null || (words[1] != "enter" && words[1] != "exit"))
		{
			output.WriteLine(words.Length < 2 ? "usage: state PATH enter|exit [STATE [LAYER]]" : "no animator active at " + words[0]);
			return;
		}
		if (words[1] == "exit")
		{
			AnimatorStates.Exit(animator);
		}
		else
		{
			List<string> states = AnimatorStates.BehaviourStates(animator);
			string state = words.Length > 2 ? words[2] : states.Count > 0 ? states[0] : null;
			if (state == null)
			{
				output.WriteLine(words[0] + "'s animator has no state with behaviours");
				return;
			}
			AnimatorStates.Enter(animator, state, words.Length > 3 ? int.Parse(words[3], CultureInfo.InvariantCulture) : 0);
		}
		Engine.Frame(FrameTime);
	}

	/// <summary>
	/// A swipe on the scroll view at the path, to a position from 0 (its bottom) to 1 (its top); a
	/// frame runs.
	/// </summary>
	private void Scroll(string argument)
	{
		string[] words = (argument ?? string.Empty).Split(' ', StringSplitOptions.RemoveEmptyEntries);
		GameObject target = words.Length == 2 ? Find(words[0]) : null;
		ScrollRect view = target != null ? target.GetComponent<ScrollRect>() : null;
		if (view == null)
		{
			output.WriteLine(words.Length != 2 ? "usage: scroll PATH VALUE" : "no scroll view active at " + words[0]);
			return;
		}
		view.verticalNormalizedPosition = float.Parse(words[1], CultureInfo.InvariantCulture);
		Engine.Frame(FrameTime);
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

	/// <summary>
	/// A world coordinate to one decimal, with no minus sign on zero.
	/// </summary>
	private static string Rounded(float value)
	{
		return (Math.Round(value, 1) + 0.0).ToString(CultureInfo.InvariantCulture);
	}

	private static string Number(float value)
	{
		return Math.Round(value, 2).ToString(CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The colour's name after a space when it is red, green, blue, yellow or magenta, whatever its
	/// alpha; otherwise empty.
	/// </summary>
	private static string Hue(Color color)
	{
		color.a = 1f;
		foreach ((Color hue, string name) in new[] { (Color.red, "red"), (Color.green, "green"), (Color.blue, "blue"), (Color.yellow, "yellow"), (Color.magenta, "magenta") })
		{
			if (color == hue)
			{
				return " " + name;
			}
		}
		return string.Empty;
	}

	private void Print(GameObject go, int depth)
	{
		Canvas canvas = go.GetComponent<Canvas>();
		if (canvas != null && !canvas.enabled)
		{
			// A disabled canvas draws nothing of its objects.
			return;
		}
		List<string> seen = new List<string> { go.name };
		if (go.GetComponent<Collider>() != null || go.GetComponent<Camera>() != null || go.GetComponent<Renderer>() != null)
		{
			// An object in the world: where it is, and how a character stands.
			Vector3 p = go.transform.position;
			seen.Add("at (" + Rounded(p.x) + ", " + Rounded(p.y) + ", " + Rounded(p.z) + ")");
		}
		GTAThirdPersonCharacter character = go.GetComponent<GTAThirdPersonCharacter>();
		if (character != null)
		{
			FlyState fly = character.TPCState as FlyState;
			seen.Add(fly != null && fly.CurrentState is StartFlyState ? "[taking off]" : character.IsFlying ? "[flying]"
				: character.M_IsGrounded ? "[grounded]" : "[in the air]");
			if (!character.GetIsStandable())
			{
				seen.Add("[knocked down]");
			}
			if (character.TPCState is StunState)
			{
				seen.Add("[stunned]");
			}
			if (go.GetComponent<BombDeminingSwitchAnimatorControler>() != null)
			{
				// The bomb's kneel animations play while their switcher holds the animator.
				seen.Add("[kneeling]");
			}
		}
		FightningController fightning = go.GetComponent<FightningController>();
		if (fightning != null)
		{
			seen.Add("[combo " + fightning.ComboIndex + "/" + fightning.MaxComboIndex + "]");
			if (fightning.CurrentEnemy != null)
			{
				seen.Add("[fighting " + fightning.CurrentEnemy.name + " of " + fightning.Enemies.Count + "]");
			}
		}
		CharLife life = go.GetComponent<CharLife>();
		if (life != null)
		{
			seen.Add("[health " + Number(life.currentHealth) + "/" + Number(life.MaxHealth) + "]");
		}
		RCC_CarControllerV3 car = go.GetComponent<RCC_CarControllerV3>();
		if (car != null && car.engineRunning)
		{
			seen.Add("[engine running]");
		}
		CarSeatsSystem seats = go.GetComponent<CarSeatsSystem>();
		if (seats != null && seats.HumanDriver != null)
		{
			seen.Add("[driver " + seats.HumanDriver.name + "]");
		}
		MeshRenderer mesh = go.GetComponent<MeshRenderer>();
		if (mesh != null && mesh.enabled)
		{
			seen.Add("[visible]");
		}
		Animation animation = go.GetComponent<Animation>();
		if (animation != null && animation.isPlaying)
		{
			seen.Add("[animation playing]");
		}
		LineRenderer line = go.GetComponent<LineRenderer>();
		if (line != null && line.enabled && line.GetPosition(0) != line.GetPosition(1))
		{
			Vector3 a = line.GetPosition(0), b = line.GetPosition(1);
			seen.Add("[line (" + Rounded(a.x) + ", " + Rounded(a.y) + ", " + Rounded(a.z) + ") to (" + Rounded(b.x) + ", " + Rounded(b.y) + ", " + Rounded(b.z) + ")]");
		}
		Text text = go.GetComponent<Text>();
		if (text != null && text.enabled)
		{
			seen.Add("\"" + text.text + "\"");
		}
		Image image = go.GetComponent<Image>();
		if (image != null && image.enabled)
		{
			// A placeholder sprite is shown by its name, such as the mascot's mood.
			string sprite = image.sprite != null && image.sprite.name != string.Empty ? " " + image.sprite.name : string.Empty;
			sprite += Hue(image.color);
			if (image.fillAmount < 1f)
			{
				sprite += " filled " + Number(image.fillAmount);
			}
			seen.Add(image.color.a < 1f ? "[image" + sprite + " alpha " + Number(image.color.a) + "]" : "[image" + sprite + "]");
		}
		RawImage rawImage = go.GetComponent<RawImage>();
		if (rawImage != null && rawImage.enabled && rawImage.texture != null)
		{
			// A map scrolls by its pivot: the point of the texture that is at the image's place.
			Vector2 pivot = go.GetComponent<RectTransform>().pivot;
			seen.Add("[texture " + rawImage.texture.name + " pivot " + Number(pivot.x) + " " + Number(pivot.y) + "]");
		}
		Slider slider = go.GetComponent<Slider>();
		if (slider != null && slider.enabled)
		{
			seen.Add("[slider " + Number(slider.value) + "]");
		}
		UIManagebleElement element = go.GetComponent<UIManagebleElement>();
		if (element != null && UIParticlesManager.Instance != null && UIParticlesManager.Instance.Arrivals(element.element) > 0)
		{
			seen.Add("[" + UIParticlesManager.Instance.Arrivals(element.element) + " icons arrived]");
		}
		AudioSource source = go.GetComponent<AudioSource>();
		if (source != null)
		{
			if (source.isPlaying)
			{
				seen.Add("[playing " + source.clip.name + " volume " + Number(source.volume) + "]");
			}
			foreach ((AudioClip clip, float volumeScale) in source.OneShotsPlaying())
			{
				seen.Add("[playing " + clip.name + " once, volume " + Number(volumeScale) + "]");
			}
		}
		Button button = go.GetComponent<Button>();
		if (button != null && button.enabled && button.IsInteractable() && (image == null || image.raycastTarget))
		{
			seen.Add("[button]");
		}
		Outline outline = go.GetComponent<Outline>();
		if (outline != null)
		{
			seen.Add("[outline" + Hue(outline.effectColor) + "]");
		}
		if (canvas != null && canvas.sortingOrder != 0)
		{
			seen.Add("[order " + canvas.sortingOrder + "]");
		}
		RectTransform rect = go.transform as RectTransform;
		if (rect != null && go.GetComponent<Collider>() == null && go.GetComponent<Renderer>() == null && (rect.position.x != 0f || rect.position.y != 0f))
		{
			// Where a UI element is on the screen, when it is away from the screen's origin.
			seen.Add("[at " + Rounded(rect.position.x) + ", " + Rounded(rect.position.y) + "]");
		}
		Animator animator = go.GetComponent<Animator>();
		string playing = animator != null && go.transform is RectTransform ? AnimatorStates.Playing(animator) : null;
		if (playing != null)
		{
			// A UI element's animation, and how far it has played; a character's state shows in words.
			seen.Add("[animation " + playing + "]");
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
