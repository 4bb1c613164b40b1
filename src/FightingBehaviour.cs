/*
 * On every exit from the animator state it is attached to, advances the animator's AttackIndex
 * float parameter to its next value.
 */
using UnityEngine;

public class FightingBehaviour : StateMachineBehaviour
{
	private string attackIndexParam = "AttackIndex";

	private float attackIndexValue;

	[SerializeField]
	private int animationsCount;

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// Read fresh from the animator on each exit, so the field carries no state between calls.
		attackIndexValue = animator.GetFloat(attackIndexParam);
		// Cycles 0 to animationsCount-1 on each exit; with 3 animations values run 0, 1, 2, 0.
		attackIndexValue = ((attackIndexValue < animationsCount - 1) ? (attackIndexValue + 1f) : 0f);
		animator.SetFloat(attackIndexParam, attackIndexValue);
	}
}
