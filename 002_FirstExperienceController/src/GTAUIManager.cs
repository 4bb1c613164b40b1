using System;
using UnityEngine;

/// <summary>
/// The HUD registry: finds the HUD's elements, the UIManagebleElements below it, by their kind.
/// </summary>
public class GTAUIManager : MonoBehaviour
{
	public static GTAUIManager Instance;

	private UIManagebleElement[] elements = new UIManagebleElement[0];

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
}
