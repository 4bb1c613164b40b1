/*
 * Builds the closing tutorial screen as a tree of UI children under one root and hands the parts
 * to the EndTutorialPanel component. Each child comes from the ShortTutorialUI helpers, which
 * parent it under the root or under another child and leave it active. The video button is wired
 * to the panel, and Inspector.Set then fills the panel's named fields with the built parts.
 */
using StandIn;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;

namespace Prefabs
{
	/// <summary>
	/// The EndTutorialPanel prefab: the closing screen with its texts, the gold, XP and potion
	/// rewards (the potions behind a blocker until a video is watched), the video button, the bonus
	/// text and the start button.
	/// </summary>
	public static class EndTutorialPanel
	{
		public static GameObject Build()
		{
			GameObject root = new GameObject("EndTutorialPanel", typeof(RectTransform));
			root.AddComponent<Image>();
			// The panel has to exist before the video button's listener is added below, because
			// that listener targets this instance.
			global::EndTutorialPanel panel = root.AddComponent<global::EndTutorialPanel>();
			Text panelName = ShortTutorialUI.TextChild(root, "Name", string.Empty);
			Text mainText = ShortTutorialUI.TextChild(root, "MainText", string.Empty);
			Text rewardText = ShortTutorialUI.TextChild(root, "RewardText", string.Empty);
			Image gold = ShortTutorialUI.ImageChild(root, "Gold");
			Image exp = ShortTutorialUI.ImageChild(root, "Exp");
			Image energySmall = ShortTutorialUI.ImageChild(root, "EnergySmall");
			Image energyBig = ShortTutorialUI.ImageChild(root, "EnergyBig");
			Image healthSmall = ShortTutorialUI.ImageChild(root, "HealthSmall");
			Image healthBig = ShortTutorialUI.ImageChild(root, "HealthBig");
			// The blocker is made after the four potion images, so as a later sibling it is drawn
			// over them.
			Image blocker = ShortTutorialUI.ImageChild(root, "Blocker");
			ShortTutorialUI.TextChild(blocker.gameObject, "Text", "Watch a video to get the potions too");
			Button adsButton = ShortTutorialUI.LabelledButton(root, "AdsButton", "Watch video");
			Text bonusText = ShortTutorialUI.TextChild(root, "BonusText", "The potions are yours!");
			Button startButton = ShortTutorialUI.LabelledButton(root, "StartButton", string.Empty);
			// A persistent listener is stored with the object, unlike one added with AddListener
			// at run time.
			UnityEventTools.AddPersistentListener(adsButton.onClick, panel.AdsButtonClick);

			// Each reward's Text is created inside this call as a child of its image.
			// GetComponentInChildren finds the start button's label because LabelledButton puts
			// the Text on a child.
			Inspector.Set(panel,
				("panelNameTextBox", panelName), ("mainTextBox", mainText), ("rewardTextBox", rewardText),
				("goldImage", gold), ("goldTextBox", ShortTutorialUI.TextChild(gold.gameObject, "Text", string.Empty)),
				("expImage", exp), ("expTextBox", ShortTutorialUI.TextChild(exp.gameObject, "Text", string.Empty)),
				("energySmallImage", energySmall), ("energySmallTextBox", ShortTutorialUI.TextChild(energySmall.gameObject, "Text", string.Empty)),
				("energyBigImage", energyBig), ("energyBigTextBox", ShortTutorialUI.TextChild(energyBig.gameObject, "Text", string.Empty)),
				("healthSmallImage", healthSmall), ("healthSmallTextBox", ShortTutorialUI.TextChild(healthSmall.gameObject, "Text", string.Empty)),
				("healthBigImage", healthBig), ("healthBigTextBox", ShortTutorialUI.TextChild(healthBig.gameObject, "Text", string.Empty)),
				("startButtonTextBox", startButton.GetComponentInChildren<Text>()), ("startButton", startButton),
				("blocker", blocker.GetComponent<RectTransform>()), ("adsButton", adsButton), ("bonusTextBox", bonusText));
			return root;
		}
	}
}
