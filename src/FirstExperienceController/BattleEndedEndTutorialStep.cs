/*
 * Finishes the sibling TutorialStep with endingMark once FightningController has had no enemies
 * for more than endTime seconds of unscaled time, counting only while the effect isn't paused.
 */
using UnityEngine;

namespace FirstExperienceController
{
	[RequireComponent(typeof(TutorialStep))]
	public class BattleEndedEndTutorialStep : AdditionalEffect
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
				if (FightningController.Instance.Enemies.Count == 0)
				{
					// Unscaled time keeps counting when timeScale is 0; the total is reset only in
					// InitEffect, so separate enemy-free spells add up.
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
