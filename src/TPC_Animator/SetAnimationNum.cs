using UnityEngine;

namespace TPC_Animator
{
    public class SetAnimationNum : StateMachineBehaviour
    {
        public int animType;

        public float time;
        float _time;

        // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
        override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            _time = 0.0f;
            if (time == 0)
            {
                animator.SetInteger("AnimationNum", animType);
                // Negative infinity keeps the delay from ever expiring again, so the integer is
                // set only once per state entry.
                _time = Mathf.NegativeInfinity;
            }
        }

        // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
        override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // A zero delay was already applied on entry, so updates do nothing.
            if (time == 0)
            {
                return;
            }

            // Counts seconds since entry, e.g. time 0.5 at 60 fps sets the value after about 31
            // frames.
            _time += Time.deltaTime;
            if (_time > time || time == 0)
            {
                animator.SetInteger("AnimationNum", animType);
                _time = Mathf.NegativeInfinity;
            }
        }
    }
}
