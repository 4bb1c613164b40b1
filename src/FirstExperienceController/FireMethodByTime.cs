/*
 * Calls methodToFire after accumulated unpaused scaled time exceeds fireTime: once, or every frame
 * from then on when fireConstantly is set.
 */
using UnityEngine;

namespace FirstExperienceController
{
	public class FireMethodByTime : AdditionalEffect
	{
		[SerializeField]
		private MethodContainer methodToFire;
		[SerializeField]
		private float fireTime;
		private float currentFireTime;
		[SerializeField]
		private bool fireConstantly;
		private bool fired;

		public override void InitEffect()
		{
			base.InitEffect();
			// Adding 0 fires immediately only if accumulated time already exceeds fireTime, e.g. a
			// negative fireTime on the first init.
			UpdateFiring(0);
		}

		private void Update()
		{
            if(!paused)
            {
			    UpdateFiring(Time.deltaTime);
            }
		}

		private void UpdateFiring(float updateTime)
		{
			currentFireTime += updateTime;
			if(currentFireTime > fireTime)
			{
				if (fireConstantly || !fired)
				{
					FireMethod();
				}
			}
		}

		private void FireMethod()
		{
			// With no container assigned, fired stays false and each later frame tries again.
			if (methodToFire != null)
			{
				methodToFire.FireMethod();
				fired = true;
			}
		}
	}
}
