using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Flies collected icons to a HUD element and counts those that arrived at each element.
/// </summary>
public class UIParticlesManager : MonoBehaviour
{
	public static UIParticlesManager Instance;

	private readonly Dictionary<UIElement, int> arrivals = new Dictionary<UIElement, int>();

	void Awake()
	{
		Instance = this;
	}

	public void CreateDirectedUIParticles(ParticlesType type, Vector3 worldFrom, UIElement to, int count)
	{
		int arrived;
		arrivals.TryGetValue(to, out arrived);
		arrivals[to] = arrived + count;
	}

	/// <summary>
	/// The icons that have arrived at the element.
	/// </summary>
	public int Arrivals(UIElement element)
	{
		int arrived;
		arrivals.TryGetValue(element, out arrived);
		return arrived;
	}
}
