/*
 * When fired, ends the tutorial currently running. It does nothing if there is no controller or no
 * running tutorial.
 */
using UnityEngine;

namespace FirstExperienceController
{
	public class EndTutorialMethod : MethodContainer
	{

		protected override void Method()
		{
			if(FirstExpirienceController.Instance && FirstExpirienceController.Instance.tutorialExecuted)
			{
				FirstExpirienceController.Instance.tutorialExecuted.EndTutorial(true);
			}
		}
	}
}
