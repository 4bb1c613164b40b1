using StandIn;
using UnityEngine;
using UnityEngine.UI;
using FirstExperienceController;

namespace Prefabs
{
	/// <summary>
	/// The ShortTutorialUI prefab: the tutorial's overlay canvas, with the fade (its image off until a
	/// step dims the screen; the steps' panels go on it), the text bar, the layer for allotted HUD
	/// elements above the fade, the progress bar, the tap-anywhere button and the skip button. Its helpers build the
	/// other panels' prefabs too.
	/// </summary>
	public static class ShortTutorialUI
	{
		public static GameObject Build()
		{
			GameObject root = new GameObject("ShortTutorialUI", typeof(RectTransform));
			root.AddComponent<Canvas>();
			GameObject fade = Child(root, "Fade", true);
			fade.AddComponent<Image>().enabled = false;
			GameObject allotLayer = Child(root, "AllotLayer", true);
			GameObject textBar = Child(root, "TextBar", false);
			textBar.AddComponent<Image>();
			Text message = Child(textBar, "Message", true).AddComponent<Text>();
			GameObject progressBar = Child(root, "ProgressBar", false);
			ProgressPanelSlider progress = Inspector.Set(progressBar.AddComponent<ProgressPanelSlider>(), ("slider", progressBar.AddComponent<Slider>()));
			Button skipStepButton = ButtonChild(root, "SkipStepButton");
			Button skipButton = ButtonChild(root, "SkipButton");
			Child(skipButton.gameObject, "Text", true).AddComponent<Text>().text = "Skip";

			Inspector.Set(root.AddComponent<TutorialUI>(),
				("fade", fade), ("textBar", textBar), ("messageText", message),
				("skipButton", skipButton), ("skipStepButton", skipStepButton), ("allotLayer", allotLayer.transform),
				("progressBar", progress));
			return root;
		}

		internal static GameObject Child(GameObject parent, string name, bool active)
		{
			GameObject child = new GameObject(name, typeof(RectTransform));
			child.transform.SetParent(parent.transform);
			child.SetActive(active);
			return child;
		}

		private static Button ButtonChild(GameObject parent, string name)
		{
			GameObject button = Child(parent, name, false);
			button.AddComponent<Image>();
			return button.AddComponent<Button>();
		}

		internal static Image ImageChild(GameObject parent, string name)
		{
			return Child(parent, name, true).AddComponent<Image>();
		}

		internal static Text TextChild(GameObject parent, string name, string text)
		{
			Text textBox = Child(parent, name, true).AddComponent<Text>();
			textBox.text = text;
			return textBox;
		}

		/// <summary>
		/// A blank sprite by its name, the placeholder for the game's art.
		/// </summary>
		internal static Sprite Placeholder(string name)
		{
			Sprite sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0f, 0f, 1f, 1f), Vector2.zero);
			sprite.name = name;
			return sprite;
		}

		/// <summary>
		/// A button with its label in a child Text.
		/// </summary>
		internal static Button LabelledButton(GameObject parent, string name, string label)
		{
			Button button = ImageChild(parent, name).gameObject.AddComponent<Button>();
			TextChild(button.gameObject, "Text", label);
			return button;
		}
	}
}
