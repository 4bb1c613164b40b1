using StandIn;
using UnityEngine;
using UnityEngine.UI;

namespace Prefabs
{
	/// <summary>
	/// The SkipTutorialPanel prefab: a canvas of its own that asks whether to skip the tutorial, with
	/// the accept (skip) and cancel buttons.
	/// </summary>
	public static class SkipTutorialPanel
	{
		public static GameObject Build()
		{
			GameObject root = new GameObject("SkipTutorialPanel", typeof(RectTransform));
			root.AddComponent<Canvas>();
			root.AddComponent<Image>();
			ShortTutorialUI.TextChild(root, "Question", "Skip the tutorial? You can learn the rest as you play.");
			Button skipButton = ShortTutorialUI.LabelledButton(root, "SkipButton", "Skip");
			Button cancelButton = ShortTutorialUI.LabelledButton(root, "CancelButton", "Cancel");

			Inspector.Set(root.AddComponent<global::SkipTutorialPanel>(), ("skipButton", skipButton), ("cancelButton", cancelButton));
			return root;
		}
	}
}
