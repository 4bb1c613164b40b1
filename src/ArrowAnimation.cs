using UnityEngine;

/// <summary>
/// An arrow over an object in the scene: it keeps height metres above targetGoal.
/// </summary>
public class ArrowAnimation : MonoBehaviour
{
	public Transform targetGoal;
	public float height = 2f;

	private void LateUpdate()
	{
		if (targetGoal != null)
		{
			transform.position = targetGoal.position + Vector3.up * height;
		}
	}
}
