using StandIn;
using UnityEngine;
using UnityEngine.UI;

namespace Prefabs
{
	/// <summary>
	/// The GremlinCustomPanel prefab: the mascot's dialog, with its picture and a sprite for each
	/// emotion, the name, the text, the start button with its label, and the skip button.
	/// </summary>
	public static class GremlinCustomPanel
	{
		public static GameObject Build()
		{
			GameObject root = new GameObject("GremlinCustomPanel", typeof(RectTransform));
			root.AddComponent<Image>();
			Image chiiwii = ShortTutorialUI.ImageChild(root, "Chiiwii");
			Text panelName = ShortTutorialUI.TextChild(root, "Name", string.Empty);
			Text mainText = ShortTutorialUI.TextChild(root, "MainText", string.Empty);
			Button startButton = ShortTutorialUI.LabelledButton(root, "StartButton", string.Empty);
			Button skipButton = ShortTutorialUI.LabelledButton(root, "SkipButton", "Skip");

			global::GremlinCustomPanel panel = root.AddComponent<global::GremlinCustomPanel>();
			panel.panelNameTextBox = panelName;
			panel.mainTextBox = mainText;
			panel.startButtonTextBox = startButton.GetComponentInChildren<Text>();
			panel.startButton = startButton;
			panel.skipButton = skipButton;
			Inspector.Set(panel, ("chiiwiiImage", chiiwii));
			foreach (GremlinEmotion emotion in System.Enum.GetValues(typeof(GremlinEmotion)))
			{
				Inspector.Set(panel, (emotion + "Sprite", ShortTutorialUI.Placeholder("Chiiwii_" + emotion)));
			}
			return root;
		}
	}
}
