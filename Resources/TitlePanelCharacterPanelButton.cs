using StandIn;
using UnityEngine;
using UnityEngine.UI;

namespace Prefabs
{
	/// <summary>
	/// The TitlePanelCharacterPanelButton prefab: the character menu's hint panel with the ability's
	/// name and price and the button that acts on it, and the arrow that points at the target.
	/// </summary>
	public static class TitlePanelCharacterPanelButton
	{
		public static GameObject Build()
		{
			GameObject root = new GameObject("TitlePanelCharacterPanelButton", typeof(RectTransform), typeof(ContentSizeFitter), typeof(HorizontalLayoutGroup));
			Image panel = Child(root, "Panel").AddComponent<Image>();
			Text text = Child(panel.gameObject, "Text").AddComponent<Text>();
			Text nameText = Child(panel.gameObject, "Name").AddComponent<Text>();
			Text price = Child(panel.gameObject, "Price").AddComponent<Text>();
			GameObject actionButton = Child(panel.gameObject, "ActionButton");
			actionButton.AddComponent<Image>();
			GameObject arrow = Child(panel.gameObject, "Arrow");
			arrow.AddComponent<Image>();
			Inspector.Set(root.AddComponent<global::TitlePanelCharacterPanelButton>(),
				("panelImage", panel), ("titleText", text), ("arrow", arrow.GetComponent<RectTransform>()),
				("nameText", nameText), ("price", price), ("actionButton", actionButton.AddComponent<Button>()));
			return root;
		}

		private static GameObject Child(GameObject parent, string name)
		{
			GameObject child = new GameObject(name, typeof(RectTransform));
			child.transform.SetParent(parent.transform);
			return child;
		}
	}
}
