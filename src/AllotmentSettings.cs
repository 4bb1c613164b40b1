/*
 * Serializable settings record: a name, arrow and tap toggles with z rotations, and outline
 * colour, radius and animation options.
 */
using System;

using UnityEngine;

[Serializable]
public class AllotmentSettings
{
	public string name = string.Empty;

	public bool useArrow = true;
	public bool useTap = true;

	public float arrowZRotation;
	public float tapZRotation;
	public bool useOutline;
	public Color outlineColor = Color.black;
	public int outlineRadius = 1;
	public bool animateOutline;
}
