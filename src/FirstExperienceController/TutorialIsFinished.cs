/*
 * A condition that holds when the controller reports recorded progress for the configured tutorial
 * type.
 */
using UnityEngine;

namespace FirstExperienceController
{
	public class TutorialIsFinished : MethodCondition {

		[SerializeField]
		private TutorialType finishedTutorial = TutorialType.tutorial;
		
		protected override bool CheckCondition()
		{
			return FirstExpirienceController.Instance.GetProgress(finishedTutorial);
		}
	}
}
