using UnityEngine;

/// <summary>
/// An arrow in the scene that stands height metres over the first live target (TargetArrowNPC) of
/// its colour, and hides while there is none.
/// </summary>
public class JoinArrow : MonoBehaviour
{
	public enum ColorArrow { RED, GREEN, YELLOW }

	[SerializeField]
	private ColorArrow _type = ColorArrow.RED;

	[SerializeField]
	private float _height = 2.5f;

	[SerializeField]
	private Renderer _arrow;

	void LateUpdate()
	{
		TargetArrowNPC target = TargetArrowNPC.First(_type);
		_arrow.enabled = target != null;
		if (target != null)
		{
			transform.position = target.transform.position + Vector3.up * _height;
		}
	}
}
