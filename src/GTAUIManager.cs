using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The HUD registry: finds the HUD's elements, the UIManagebleElements below it, by their kind,
/// shows and hides them, and lays the HUD out for each UIPanelState.
/// </summary>
public class GTAUIManager : MonoBehaviour
{
	/// <summary>
	/// The HUD elements that one layout shows; it hides the others.
	/// </summary>
	[Serializable]
	public class PanelLayout
	{
		public UIPanelState state;
		public List<UIElement> elements = new List<UIElement>();
	}

	public static GTAUIManager Instance;

	[SerializeField] private List<PanelLayout> layouts = new List<PanelLayout>();

	private UIManagebleElement[] elements = new UIManagebleElement[0];

	/// <summary>
	/// Lays the HUD out for the state.
	/// </summary>
	public UIPanelState UIType
	{
		set
		{
			PanelLayout layout = layouts.Find(l => l.state == value);
			if (layout == null)
			{
				return;
			}
			foreach (UIManagebleElement e in elements)
			{
				e.gameObject.SetActive(layout.elements.Contains(e.element));
			}
		}
	}

	void Awake()
	{
		Instance = this;
		elements = GetComponentsInChildren<UIManagebleElement>(true);
	}

	/// <summary>
	/// The HUD's element of this kind, or null when the HUD has none.
	/// </summary>
	public UIManagebleElement UIElementToUIManagebleElement(UIElement element)
	{
		return Array.Find(elements, e => e.element == element);
	}

	public void ShowUIElement(UIElement element)
	{
		SetElementActive(element, true);
	}

	public void HideUIElement(UIElement element)
	{
		SetElementActive(element, false);
	}

	private void SetElementActive(UIElement element, bool active)
	{
		UIManagebleElement found = UIElementToUIManagebleElement(element);
		if (found != null)
		{
			found.gameObject.SetActive(active);
		}
	}
}
