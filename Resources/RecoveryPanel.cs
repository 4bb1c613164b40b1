using StandIn;
using UnityEngine;
using UnityEngine.UI;

namespace Prefabs
{
	/// <summary>
	/// The RecoveryPanel prefab, shown in the game menu's user panel: a title, a description and the
	/// close button.
	/// </summary>
	public static class RecoveryPanel
	{
		public static GameObject Build()
		{
			GameObject root = new GameObject("RecoveryPanel", typeof(RectTransform));
			root.AddComponent<Image>();

			Inspector.Set(root.AddComponent<global::RecoveryPanel>(),
				("_title", ShortTutorialUI.TextChild(root, "Title", "Quest complete!")),
				("_description", ShortTutorialUI.TextChild(root, "Description", "Take a breath before the next one.")),
				("_closeButton", ShortTutorialUI.LabelledButton(root, "CloseButton", "Close")));
			return root;
		}
	}
}
