/*
 * Tutorial effect that, while active, resets FightningController's combo index each time it
 * changes, so combos cannot build up. If no controller instance exists when the effect starts,
 * nothing is subscribed.
 */
using UnityEngine;

namespace FirstExperienceController
{
	public class DisableSuperAttack : AdditionalEffect
	{
		public override void InitEffect()
		{
			base.InitEffect();
			StartDisabling();
		}

		public override void FinishEffect()
		{
			StopDisabling();
			base.FinishEffect();
		}

		private void StartDisabling()
		{
			if (FightningController.Instance)
			{
				FightningController.Instance.OnChangeComboIndex += ResetComboIndex;
			}
		}

		private void StopDisabling()
		{
			if (FightningController.Instance)
			{
				FightningController.Instance.OnChangeComboIndex -= ResetComboIndex;
			}
		}

		private void ResetComboIndex(int currentComboIndex)
		{
			FightningController.Instance.ResetComboIndex();
		}
	}
}
