/*
 * Animator state behaviour whose state-exit callback does nothing.
 */
using UnityEngine;

public class FinishFillingButton : StateMachineBehaviour
{
   
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
