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
		/// Starts at -1 and never changes here, so the check in SetNeededMessage always passes.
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
		/// Needs at least two messages, since index 1 is read. Assumes the player was found at
		/// init; otherwise the health read fails.
		/// </summary>
		private void SetNeededMessage()
		{
			//First case - player health is low
			bool healthLow = playersLife.currentHealth / playersLife.MaxHealth < healthPersentageToShow;
			if (healthLow && (currentMessageIndex != 1))
			{
				// The message is set again every frame while health stays below the threshold.
				tutorialUI.SetMessage(additionalMessages[1]);
			}
		}
	}
}
