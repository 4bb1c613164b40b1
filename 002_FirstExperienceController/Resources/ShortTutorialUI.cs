using StandIn;
using UnityEngine;
using UnityEngine.UI;
using FirstExperienceController;

namespace Prefabs
{
	/// <summary>
	/// The ShortTutorialUI prefab: the tutorial's overlay, with the fade, the text bar, the layer for
	/// allotted HUD elements above the fade, the tap-anywhere button and the skip button.
	/// </summary>
	public static class ShortTutorialUI
	{
		public static GameObject Build()
		{
			GameObject root = new GameObject("ShortTutorialUI", typeof(RectTransform));
			GameObject fade = Child(root, "Fade", false);
			fade.AddComponent<Image>();
			GameObject allotLayer = Child(root, "AllotLayer", true);
			GameObject textBar = Child(root, "TextBar", false);
			textBar.AddComponent<Image>();
			Text message = Child(textBar, "Message", true).AddComponent<Text>();
			Button skipStepButton = ButtonChild(root, "SkipStepButton");
			Button skipButton = ButtonChild(root, "SkipButton");
			Child(skipButton.gameObject, "Text", true).AddComponent<Text>().text = "Skip";

			Inspector.Set(root.AddComponent<TutorialUI>(),
				("fade", fade), ("textBar", textBar), ("messageText", message),
				("skipButton", skipButton), ("skipStepButton", skipStepButton), ("allotLayer", allotLayer.transform));
			return root;
		}

		private static GameObject Child(GameObject parent, string name, bool active)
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
	}
}
