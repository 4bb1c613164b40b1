// Stand-in for what Unity's animation system does from controller data this project doesn't have:
// the host enters and exits an animator's states, and the states' behaviours get their callbacks.
using System.Collections.Generic;
using UnityEngine;

namespace StandIn
{
	public static class AnimatorStates
	{
		/// <summary>
		/// Makes the state the layer's current one and calls OnStateEnter on its behaviours, then
		/// OnStateExit on those of the state it leaves; OnStateUpdate follows each frame until Exit.
		/// </summary>
		public static void Enter(Animator animator, string state, int layer = 0)
		{
			AnimatorStateInfo left = animator.GetCurrentAnimatorStateInfo(layer);
			bool wasEntered = animator.entered.Contains(layer);
			animator.Play(state, layer);
			animator.entered.Add(layer);
			Call(animator, animator.GetCurrentAnimatorStateInfo(layer), layer, true);
			if (wasEntered)
			{
				Call(animator, left, layer, false);
			}
		}

		/// <summary>Calls OnStateExit on the behaviours of the layer's entered state.</summary>
		public static void Exit(Animator animator, int layer = 0)
		{
			if (animator.entered.Remove(layer))
			{
				Call(animator, animator.GetCurrentAnimatorStateInfo(layer), layer, false);
			}
		}

		/// <summary>The names of the states of the animator's controller that have behaviours, in its order.</summary>
		public static List<string> BehaviourStates(Animator animator)
		{
			List<string> states = new List<string>();
			foreach (KeyValuePair<string, StateMachineBehaviour> b in animator.Behaviours)
			{
				if (!states.Contains(b.Key))
				{
					states.Add(b.Key);
				}
			}
			return states;
		}

		/// <summary>The layer's current state and how far it has played, such as "DoneAnimation 0.5"; null when it has none.</summary>
		public static string Playing(Animator animator, int layer = 0)
		{
			AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(layer);
			return info.name == null ? null : info.name + " " + System.Math.Round(info.normalizedTime, 2).ToString(System.Globalization.CultureInfo.InvariantCulture);
		}

		private static void Call(Animator animator, AnimatorStateInfo info, int layer, bool enter)
		{
			foreach (KeyValuePair<string, StateMachineBehaviour> b in animator.Behaviours.ToArray())
			{
				if (info.IsName(b.Key))
				{
					if (enter)
					{
						b.Value.OnStateEnter(animator, info, layer);
					}
					else
					{
						b.Value.OnStateExit(animator, info, layer);
					}
				}
			}
		}
	}
}
