using StandIn;
using UnityEngine;
using UnityEngine.UI;

namespace Prefabs
{
	/// <summary>
	/// The ComplimentMiniPanel prefab: the small layout with a title, and the big one with a title
	/// and a text.
	/// </summary>
	public static class ComplimentMiniPanel
	{
		public static GameObject Build()
		{
			GameObject root = new GameObject("ComplimentMiniPanel", typeof(RectTransform));
			Image smallPanel = ShortTutorialUI.ImageChild(root, "SmallPanel");
			Image bigPanel = ShortTutorialUI.ImageChild(root, "BigPanel");

			Inspector.Set(root.AddComponent<global::ComplimentMiniPanel>(),
				("smallPanel", smallPanel.GetComponent<RectTransform>()),
				("nameTextBoxSmall", ShortTutorialUI.TextChild(smallPanel.gameObject, "Name", string.Empty)),
				("bigPanel", bigPanel.GetComponent<RectTransform>()),
				("nameTextBoxBig", ShortTutorialUI.TextChild(bigPanel.gameObject, "Name", string.Empty)),
				("mainTextBoxBig", ShortTutorialUI.TextChild(bigPanel.gameObject, "MainText", string.Empty)));
			return root;
		}
	}
}
