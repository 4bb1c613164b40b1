/*
 * Shows a progress bar on the sibling TutorialStep's TutorialUI with the configured starting
 * progress, position and size while the effect runs, and clears it when the effect finishes.
 */
using UnityEngine;

namespace FirstExperienceController
{
	public class ProgressBarAdder : AdditionalEffect
	{
		private TutorialStep step;
		private TutorialUI tutorialUI;

		[SerializeField]
		private Vector2 progressBarPosition = Vector2.zero;
		[SerializeField]
		private Vector3 progressBarSize = Vector3.zero;
		[SerializeField]
		private float startingProgress;
		[SerializeField]
		private bool allSameSize;

		public override void InitEffect()
		{
			base.InitEffect();

			InitReferences();
			AddProgressBar();
		}

		public override void FinishEffect()
		{
			RemoveProgressBar();
			base.FinishEffect();
		}

		/// <summary>
		/// Sets only the flag, without calling the base method, and leaves the bar as it is.
		/// </summary>
		public override void PauseEffect()
		{
			paused = true;
		}

		/// <summary>
		/// Calls AddProgressBar again with startingProgress and the same layout that InitEffect
		/// uses.
		/// </summary>
		public override void ResumeEffect()
		{
			paused = false;
			tutorialUI.AddProgressBar(startingProgress, progressBarPosition.x, progressBarPosition.y,
										progressBarSize, allSameSize);
		}

		private void InitReferences()
		{
			if (step == null)
			{
				step = GetComponent<TutorialStep>();
				tutorialUI = step.tutorialUI;
			}
		}

		private void AddProgressBar()
		{
			tutorialUI.AddProgressBar(startingProgress, progressBarPosition.x, progressBarPosition.y,
										progressBarSize, allSameSize);
		}

		private void RemoveProgressBar()
		{
			tutorialUI.ClearProgressBar();
		}
	}
}
