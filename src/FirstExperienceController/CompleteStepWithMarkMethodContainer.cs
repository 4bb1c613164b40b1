/*
 * When fired and its conditions pass, this finishes the owning TutorialStep with the configured
 * ending mark. The step is looked up first on this GameObject, then among its parents, and the
 * result is cached.
 */
using UnityEngine;

namespace FirstExperienceController 
{
	public class CompleteStepWithMarkMethodContainer : MethodContainer 
	{
		[SerializeField]
		private TutorialStepEndingMark doneMark = TutorialStepEndingMark.straight;

		private TutorialStep step;

		private void FindStep()
		{
			if(step == null)
			{
				step = gameObject.GetComponent<TutorialStep>();
				if(step == null)
				{
					step = gameObject.GetComponentInParent<TutorialStep>();
				}
			}
		}

		protected override void Method ()
		{
			FindStep();
			step.FinishStep(doneMark);
		}
	}
}
