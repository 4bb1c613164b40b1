using StandIn;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;

namespace Prefabs
{
	/// <summary>
	/// The CanvasSimonGame prefab, the bomb-defusing mini-game: the how-to panel (its start button
	/// lets time run and starts the game), the hint, the bomb's timer, three lamps for the rounds won,
	/// four coloured buttons that light dimly and blink bright, and the lock shown while the lamps
	/// play the sequence.
	/// </summary>
	public static class CanvasSimonGame
	{
		public static GameObject Build()
		{
			GameObject root = new GameObject("CanvasSimonGame", typeof(RectTransform));
			root.AddComponent<Canvas>();
			SimonGame simonGame = root.AddComponent<SimonGame>();

			GameObject tutorialPanel = ShortTutorialUI.ImageChild(root, "TutorialPanel").gameObject;
			ShortTutorialUI.TextChild(tutorialPanel, "Text", "Watch the buttons blink, then press them in the same order.");
			Button startButton = ShortTutorialUI.LabelledButton(tutorialPanel, "StartButton", "Start");
			UnityEventTools.AddPersistentListener(startButton.onClick, simonGame.OnCliclTutorialBtn);
			UnityEventTools.AddPersistentListener(startButton.onClick, simonGame.StartGame);
			UnityEventTools.AddBoolPersistentListener(startButton.onClick, tutorialPanel.SetActive, false);

			GameObject hint = ShortTutorialUI.TextChild(root, "Hint", "Repeat the sequence to defuse the bomb!").gameObject;

			Inspector.Set(ShortTutorialUI.Child(root, "Timer", true).AddComponent<TimerBomb>(),
				("_text", ShortTutorialUI.TextChild(root.transform.Find("Timer").gameObject, "Time", "0:00")));

			GameObject lamps = ShortTutorialUI.Child(root, "Lamps", true);
			for (int i = 1; i <= 3; i++)
			{
				Light(lamps, "Lamp" + i, Color.green);
			}
			PanelLamps panelLamps = lamps.AddComponent<PanelLamps>();

			GameObject buttons = ShortTutorialUI.Child(root, "Buttons", true);
			SelectImage[] imagesButton =
			{
				Light(buttons, "RedButton", Color.red), Light(buttons, "GreenButton", Color.green),
				Light(buttons, "BlueButton", Color.blue), Light(buttons, "YellowButton", Color.yellow)
			};
			foreach (SelectImage image in imagesButton)
			{
				image.gameObject.AddComponent<Button>();
			}

			GameObject panelLock = ShortTutorialUI.ImageChild(root, "Lock").gameObject;
			panelLock.SetActive(false);

			Inspector.Set(simonGame, ("_imagesButton", imagesButton), ("_panelButtons", buttons.GetComponent<RectTransform>()),
				("_panelLamps", panelLamps), ("_panelHint", hint), ("_panelLock", panelLock), ("_timeForfeit", 20f));
			return root;
		}

		/// <summary>
		/// An image dim in its colour that a SelectImage, off until the game turns it on, lights bright.
		/// </summary>
		private static SelectImage Light(GameObject parent, string name, Color color)
		{
			Color dim = color;
			dim.a = 0.3f;
			ShortTutorialUI.ImageChild(parent, name).color = dim;
			SelectImage light = Inspector.Set(parent.transform.Find(name).gameObject.AddComponent<SelectImage>(),
				("_defaultColor", dim), ("_color2", color));
			light.enabled = false;
			return light;
		}
	}
}
