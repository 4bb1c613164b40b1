/*
 * Tutorial effect that keeps the tagged Player's health at or above a fraction of its maximum.
 * With healConstantly, each unpaused frame whose health ratio is below setHealth sets health back
 * to that fraction; otherwise health is set once in InitEffect.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

namespace FirstExperienceController
{
	public class HealPlayerEffect : AdditionalEffect
	{
		private GTAThirdPersonCharacter tpc;
		private CharLife playerLife;
		[SerializeField]
		private float setHealth = .5f;
		[SerializeField]
		private float setEnergy = .5f;
		[SerializeField]
		private bool healConstantly = true;

		public override void InitEffect()
		{
			base.InitEffect();
			FindPlayer();
			if (!healConstantly)
			{
				HealHealth(setHealth);
				HealEnergy(setEnergy);
			}
		}

		private void Update()
		{
			// With setHealth 0.5 and MaxHealth 200, health 90 gives 0.45, below 0.5, so it is set
			// back to 100.
			if (!paused && healConstantly && playerLife.currentHealth / playerLife.MaxHealth < setHealth)
			{
				HealHealth(setHealth);
			}
		}

		private void FindPlayer()
		{
			if (playerLife == null)
			{
				playerLife = GameObject.FindGameObjectWithTag("Player").GetComponent<CharLife>();
			}
			if (tpc == null)
			{
				tpc = playerLife.GetComponent<GTAThirdPersonCharacter>();
			}
		}

		private void HealHealth(float persentage)
		{
			// Assigns rather than adds, so a one-time call can lower health as well as raise it.
			playerLife.currentHealth = persentage * playerLife.MaxHealth;
		}

		private void HealEnergy(float persentage)
		{
		}
	}
}
