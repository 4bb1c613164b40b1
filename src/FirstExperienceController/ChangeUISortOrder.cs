/*
 * Raises the tutorial UI's sort order while the effect runs and restores the previous value on
 * finish. InitEffect reads the current order from TutorialUI before applying newUISortOrder, and
 * FinishEffect writes the saved value back. Because the saved value is overwritten on each init,
 * pausing and resuming also restore correctly.
 */
using UnityEngine;

namespace FirstExperienceController
{
	public class ChangeUISortOrder : AdditionalEffect
	{
		[SerializeField]
		private float newUISortOrder = 4;

		private float UIInitialSortOrder = 2;

		private TutorialStep step;
		private TutorialUI tutorialUI;

		public override void InitEffect()
		{
			base.InitEffect();
			InitReferences();
			
			UIInitialSortOrder = tutorialUI.GetSortOrder();
			ChangeSortOrder(newUISortOrder);
		}

		public override void FinishEffect ()
		{
			ChangeSortOrder(UIInitialSortOrder);
			base.FinishEffect ();
		}

		private void InitReferences()
		{
			if(step == null)
			{
				step = gameObject.GetComponent<TutorialStep>();
				tutorialUI = step.tutorialUI;
			}
		}

		private void ChangeSortOrder(float newOrder)
		{
			tutorialUI.SetSortOrder(newOrder);
		}
	}
}
