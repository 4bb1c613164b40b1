/*
 * Moves the step's text bar to newTextBarPosition while the effect runs and restores it on finish.
 * The position is read in InitEffect before the move, so finishing returns the bar to wherever it
 * was at that moment.
 */
using UnityEngine;

namespace FirstExperienceController
{
	public class MoveTextBarEffect : AdditionalEffect
	{
		private TutorialStep step;
		private TutorialUI tutorialUI;

		private Vector2 textBarInitialPosition = Vector2.zero;
		[SerializeField]
		private Vector2 newTextBarPosition = Vector2.zero;

		public override void InitEffect()
		{
			base.InitEffect();

			InitReferences();
			textBarInitialPosition = tutorialUI.GetTextBarPosition();
			MoveTextBar(newTextBarPosition);
		}

		public override void FinishEffect ()
		{
			MoveTextBar(textBarInitialPosition);
			base.FinishEffect();
		}

		private void InitReferences()
		{
			if (step == null)
			{
				step = GetComponent<TutorialStep>();
				tutorialUI = step.tutorialUI;
			}
		}

		private void MoveTextBar(Vector2 newPosition)
		{
			tutorialUI.SetTextBarPosition(newPosition.x, newPosition.y);
		}
	}
}
