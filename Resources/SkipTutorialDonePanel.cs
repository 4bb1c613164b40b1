/*
 * Builds the reward screen for a skipped tutorial on a canvas of its own and hands its parts to
 * the SkipTutorialDonePanel component. The children come from the ShortTutorialUI helpers. The
 * bonus text and the bonus button start inactive, the video and bonus buttons get persistent
 * listeners on the panel, and Inspector.Set fills the panel's named fields.
 */
using StandIn;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;

namespace Prefabs
{
	/// <summary>
	/// The SkipTutorialDonePanel prefab: a canvas of its own with the reward for a skipped tutorial,
	/// the potions behind a blocker until a video is watched, the video button, and the collect
	/// button, which the bonus button replaces after the video.
	/// </summary>
	public static class SkipTutorialDonePanel
	{
		public static GameObject Build()
		{
			GameObject root = new GameObject("SkipTutorialDonePanel", typeof(RectTransform));
			root.AddComponent<Canvas>();
			root.AddComponent<Image>();
			// The panel has to exist before the listeners below take its methods as their targets.
			global::SkipTutorialDonePanel panel = root.AddComponent<global::SkipTutorialDonePanel>();
			ShortTutorialUI.TextChild(root, "Title", "Tutorial skipped. Your gold and XP are waiting.");
			Image energySmall = ShortTutorialUI.ImageChild(root, "EnergySmall");
			Image energyBig = ShortTutorialUI.ImageChild(root, "EnergyBig");
			Image healthSmall = ShortTutorialUI.ImageChild(root, "HealthSmall");
			Image healthBig = ShortTutorialUI.ImageChild(root, "HealthBig");
			// Made after the four potion images, the blocker is a later sibling and is drawn over
			// them.
			Image blocker = ShortTutorialUI.ImageChild(root, "Blocker");
			ShortTutorialUI.TextChild(blocker.gameObject, "Text", "Watch a video to get the potions too");
			Button adsButton = ShortTutorialUI.LabelledButton(root, "AdsButton", "Watch video");
			Text bonusText = ShortTutorialUI.TextChild(root, "BonusText", "The potions are yours!");
			// Starts hidden, like the bonus button; both are handed to the panel through its
			// fields.
			bonusText.gameObject.SetActive(false);
			Button collectButton = ShortTutorialUI.LabelledButton(root, "CollectButton", "Collect");
			Button bonusButton = ShortTutorialUI.LabelledButton(root, "BonusButton", "Collect all");
			bonusButton.gameObject.SetActive(false);
			UnityEventTools.AddPersistentListener(adsButton.onClick, panel.AdsButtonOnClick);
			// The bonus button calls the panel's OnClickCollectButton.
			UnityEventTools.AddPersistentListener(bonusButton.onClick, panel.OnClickCollectButton);

			// Each potion's Text is created inside this call as a child of its image. The title is
			// not passed to the panel.
			Inspector.Set(panel,
				("energySmallText", ShortTutorialUI.TextChild(energySmall.gameObject, "Text", string.Empty)),
				("energyBigText", ShortTutorialUI.TextChild(energyBig.gameObject, "Text", string.Empty)),
				("healthSmallText", ShortTutorialUI.TextChild(healthSmall.gameObject, "Text", string.Empty)),
				("healthBigText", ShortTutorialUI.TextChild(healthBig.gameObject, "Text", string.Empty)),
				("energySmallImage", energySmall), ("energyBigImage", energyBig),
				("healthSmallImage", healthSmall), ("healthBigImage", healthBig),
				("collectButton", collectButton), ("bonusButton", bonusButton), ("adsButton", adsButton),
				("bonusText", bonusText), ("blocker", blocker.GetComponent<RectTransform>()));
			return root;
		}
	}
}
