using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

namespace FirstExperienceController
{
	[RequireComponent(typeof(TutorialStep))]
	public class ManyMessagesSwitcher : AdditionalEffect
	{
		private TutorialStep step;
		private TutorialUI tutorialUI;

		private CharLife playersLife;
		private GTAThirdPersonCharacter tpc;

		[SerializeField]
		private string[] additionalMessages = new string[0];
		/// <summary>
		/// The message of additionalMessages shown, -1 for none; set back to -1 when the effect
		/// finishes or pauses.
		/// </summary>
		private int currentMessageIndex = -1;

		[SerializeField]
		private float healthPersentageToShow = .3f;
		[SerializeField]
		private float energyPersentageToShow = .3f;

		[SerializeField]
		private Vector2 messageBarPosition = Vector2.zero;

		public override void InitEffect()
		{
			base.InitEffect();

			InitReferences();
			tutorialUI.SetTextBarPosition(messageBarPosition.x, messageBarPosition.y);
		}

		public override void FinishEffect()
		{
			tutorialUI.ClearMessage();
			currentMessageIndex = -1;
			base.FinishEffect();
		}

		private void InitReferences()
		{
			if (step == null)
			{
				step = GetComponent<TutorialStep>();
				tutorialUI = step.tutorialUI;
			}

			GameObject player = GameObject.FindGameObjectWithTag("Player");
			if (player != null)
			{
				playersLife = player.GetComponent<CharLife>();
				tpc = player.GetComponent<GTAThirdPersonCharacter>();
			}
		}

		/// <summary>
		/// While paused, the message is cleared every frame; on resume it is set again if health is
		/// still low.
		/// </summary>
		private void Update()
        {
            if(!paused)
            {
			    SetNeededMessage();
            }
            else
            {
                tutorialUI.ClearMessage();
            }
		}

		/// <summary>
		/// Needs at least two messages: index 1 while health is low, index 0 once it is fine again.
		/// Assumes the player was found at init; otherwise the health read fails.
		/// </summary>
		private void SetNeededMessage()
		{
			//First case - player health is low
			bool healthLow = playersLife.currentHealth / playersLife.MaxHealth < healthPersentageToShow;
			if (healthLow && (currentMessageIndex != 1))
			{
				tutorialUI.SetMessage(additionalMessages[1]);
				currentMessageIndex = 1;
			}
			else if (!healthLow && (currentMessageIndex == 1))
			{
				tutorialUI.SetMessage(additionalMessages[0]);
				currentMessageIndex = 0;
			}
		}
	}
}
