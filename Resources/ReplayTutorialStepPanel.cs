using StandIn;
using UnityEngine;
using UnityEngine.UI;

namespace Prefabs
{
	/// <summary>
	/// The ReplayTutorialStepPanel prefab: a canvas of its own with a head text, a main text and the
	/// OK button with its label.
	/// </summary>
	public static class ReplayTutorialStepPanel
	{
		public static GameObject Build()
		{
			GameObject root = new GameObject("ReplayTutorialStepPanel", typeof(RectTransform));
			root.AddComponent<Canvas>();
			root.AddComponent<Image>();
			Button okButton = ShortTutorialUI.LabelledButton(root, "OkButton", string.Empty);

			Inspector.Set(root.AddComponent<global::ReplayTutorialStepPanel>(),
				("headText", ShortTutorialUI.TextChild(root, "HeadText", string.Empty)),
				("mainText", ShortTutorialUI.TextChild(root, "MainText", string.Empty)),
				("okButtonText", okButton.GetComponentInChildren<Text>()), ("okButton", okButton));
			return root;
		}
	}
}
