using UnityEngine;

/// <summary>
/// Switches a character between its animated pose and a limp ragdoll: while ragdolled the animator
/// stops driving the body.
/// </summary>
public class RagdollHelper : MonoBehaviour
{
	private bool _ragdolled;

	public bool ragdolled
	{
		get { return _ragdolled; }
		set
		{
			_ragdolled = value;
			Animator animator = GetComponent<Animator>();
			if (animator != null)
			{
				animator.enabled = !value;
			}
		}
	}
}
