/*
 * A short state that fires the StartFlying animator trigger and subscribes OnEndState to the
 * StartAnimationBehaviour's OnAnimationEnter event. It unsubscribes in OnEndState.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

public class StartFlyState : AbstractState
{
    private const string animatorStartFlying = "StartFlying";

    private int animatorStartFlyingHash;

    public StartFlyState(GTAThirdPersonCharacter character) : base (character)
    {
    }

    public override void OnStartState()
    {
        base.OnStartState();
        AnimatorStringToHash();

        // The hash is computed in AnimatorStringToHash just above, before the trigger uses it.
        character.M_Animator.SetTrigger(animatorStartFlyingHash);

        character.M_Animator.GetBehaviour<StartAnimationBehaviour>().OnAnimationEnter += OnEndState;
    }
    public override void OnEndState()
    {
        base.OnEndState();

        // Removing the same method undoes the += above, so repeated starts do not stack handlers.
        character.M_Animator.GetBehaviour<StartAnimationBehaviour>().OnAnimationEnter -= OnEndState;
    }

    private void EndState()
    {
        character.TPCState = null;
    }
    private void AnimatorStringToHash()
    {
        animatorStartFlyingHash = Animator.StringToHash(animatorStartFlying);
    }
}
