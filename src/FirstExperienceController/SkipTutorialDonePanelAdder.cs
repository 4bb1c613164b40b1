/*
 * Tutorial effect that opens the skip-tutorial reward panel with the inspector reward amounts and
 * finishes the sibling TutorialStep with rewardCollectedEndingMark when a reward is collected.
 * FinishEffect destroys the panel that InitEffect opened. TutorialUI is fetched alongside the
 * step.
 */
using UnityEngine;

namespace FirstExperienceController
{
	[RequireComponent(typeof(TutorialStep))]
	public class SkipTutorialDonePanelAdder : AdditionalEffect
	{
		[SerializeField]
		private int rewardEnergySmall;
		[SerializeField]
		private int rewardEnergyBig;
		[SerializeField]
		private int rewardHealthSmall;
		[SerializeField]
		private int rewardHealthBig;
		[SerializeField]
		private int rewardGold;
		[SerializeField]
		private int rewardExp;

		[SerializeField]
		private TutorialStepEndingMark rewardCollectedEndingMark = TutorialStepEndingMark.straight;

		private TutorialStep step;
		private TutorialUI tutorialUI;

		private SkipTutorialDonePanel skipPanel;

		public override void InitEffect()
		{
			base.InitEffect();

			InitReferences();

			ShowSkipPanel();
		}

		public override void FinishEffect()
		{
			base.FinishEffect();

			FlushSkipPanel();
		}

		private void InitReferences()
		{
			if (step == null)
			{
				step = GetComponent<TutorialStep>();
				tutorialUI = step.tutorialUI;
			}
		}

		private void ShowSkipPanel()
		{
			// OnRewardCollected is passed as the callback, which ShowSkipPanel attaches to both
			// the collect and the bonus button.
			skipPanel = SkipTutorialDonePanel.ShowSkipPanel(rewardEnergySmall, rewardEnergyBig,
															rewardHealthSmall, rewardHealthBig,
															rewardGold, rewardExp, OnRewardCollected);
		}

		private void FlushSkipPanel()
		{
			Destroy(skipPanel.gameObject);
		}

		private void OnRewardCollected()
		{
			step.FinishStep(rewardCollectedEndingMark);
		}
	}
}
