using UnityEngine;

/// <summary>
/// An entry that may ask for an arrow over its object in the scene (MarkOnSceneGenerator).
/// </summary>
public interface IIndicatebleOnSceneObject
{
	bool IsNeedToIndicate();

	Transform GetTransform();
}
