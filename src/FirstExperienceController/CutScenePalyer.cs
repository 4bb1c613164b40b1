/*
 * Plays cutsceneID through CutsceneController when the component starts and finishes the sibling
 * TutorialStep with endingMark when the controller reports a cutscene finished. The subscribed
 * flag keeps the handler from being added twice; OnDisable removes it.
 */
using UnityEngine;

namespace FirstExperienceController
{
	[RequireComponent(typeof(TutorialStep))]
	public class CutScenePalyer : MonoBehaviour
	{
		private TutorialStep tutorialStep;

		[SerializeField]
		private int cutsceneID;

		[SerializeField]
		private TutorialStepEndingMark endingMark = TutorialStepEndingMark.straight;

		private bool subscribed = false;

		private void Start()
		{
			tutorialStep = GetComponent<TutorialStep>();
			CutsceneController.Instance.PlayCutscene(cutsceneID);

			if(!subscribed)
			{
				// The event carries no cutscene id, so any cutscene finishing ends the step.
				CutsceneController.Instance.OnCutsceneFinished += EndTutorialStep;
				subscribed = true;
			}
		}

		private void OnDisable()
		{
			if(subscribed)
			{
				CutsceneController.Instance.OnCutsceneFinished -= EndTutorialStep;
				subscribed = false;
			}
		}

		private void EndTutorialStep()
		{
			tutorialStep.FinishStep(endingMark);
		}
	}
}
