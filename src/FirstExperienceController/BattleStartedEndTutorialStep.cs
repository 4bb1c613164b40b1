/*
 * Finishes the sibling TutorialStep with endingMark once FightningController has had at least one
 * enemy for more than endTime seconds of unscaled time, counting only while the effect isn't
 * paused.
 */
using UnityEngine;

namespace FirstExperienceController
{
	[RequireComponent(typeof(TutorialStep))]
	public class BattleStartedEndTutorialStep : AdditionalEffect
	{
		private TutorialStep tutorialStep;
		[SerializeField]
		private TutorialStepEndingMark endingMark = TutorialStepEndingMark.straight;
		private float currentEndTime;
		[SerializeField]
		private float endTime = 0.5f;

		public override void InitEffect()
		{
			base.InitEffect();
			InitReferences();
		}

		private void InitReferences()
		{
			if (tutorialStep == null)
			{
				tutorialStep = GetComponent<TutorialStep>();
			}
			currentEndTime = 0;
		}

		private void Update()
		{
			if (!paused)
			{
				if (FightningController.Instance.Enemies.Count > 0)
				{
					// The total is reset only in InitEffect; with endTime 0.5, two 0.3 s spells
					// with enemies reach 0.6 and end the step.
					currentEndTime += Time.unscaledDeltaTime;
					if (currentEndTime > endTime)
					{
						tutorialStep.FinishStep(endingMark);
					}
				}
			}
		}
	}
}
