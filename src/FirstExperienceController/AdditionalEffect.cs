/*
 * Base for tutorial-step effects that keeps a paused flag. InitEffect clears the flag and
 * FinishEffect sets it, and pausing or resuming simply reruns finish or init.
 */
using UnityEngine;

namespace FirstExperienceController
{
	public abstract class AdditionalEffect : MonoBehaviour
	{

		protected bool paused = true;

		public virtual void InitEffect()
		{
			paused = false;
		}

		public virtual void FinishEffect()
		{
			paused = true;
		}

		public virtual void PauseEffect()
		{
			FinishEffect();
		}

		public virtual void ResumeEffect()
		{
			InitEffect();
		} 
	}
}
