using System;
using UnityEngine;

/// <summary>
/// On the animator's take-off state: tells StartFlyState that the take-off animation has begun.
/// </summary>
public class StartAnimationBehaviour : StateMachineBehaviour
{
	public event Action OnAnimationEnter;

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (OnAnimationEnter != null)
		{
			OnAnimationEnter();
		}
	}
}
