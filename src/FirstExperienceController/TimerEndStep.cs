/*
 * Finishes the tutorial step with endingMark once endTime seconds have passed, and, when
 * endIfClickedAnywhere is set, also through a skip button the tutorial UI shows while the effect
 * runs.
 */
using UnityEngine;
using UnityEngine.Events;


namespace FirstExperienceController
{
    [RequireComponent(typeof(TutorialStep))]
    public class TimerEndStep : AdditionalEffect
    {
        [SerializeField] TutorialStepEndingMark endingMark = TutorialStepEndingMark.straight;

        [SerializeField] bool endIfClickedAnywhere = true;

        [SerializeField] float endTime = 3f;

        float currentTime = 0;

        TutorialStep tutorialStep;
        TutorialUI tutorialUI;

        // Use this for initialization
        public override void InitEffect()
        {
            base.InitEffect();
            InitReferences();
            if (endIfClickedAnywhere)
                AddSkipStepButton();
        }

        public override void FinishEffect()
        {
            // Checks the same flag as InitEffect, so the button is removed only when this effect
            // added it.
            if (endIfClickedAnywhere)
                RemoveSkipStepButton();

            base.FinishEffect();
        }

        void InitReferences()
        {
            if(tutorialStep == null)
            {
                tutorialStep = GetComponent<TutorialStep>();
                tutorialUI = tutorialStep.tutorialUI;
            }
        }

        void AddSkipStepButton()
        {
            // The button calls FinishStep, ending the step with the same endingMark the timer
            // uses.
            tutorialUI.AddSkipTutorialStepButton(new UnityAction[] { FinishStep });
        }

        void FinishStep()
        {
            tutorialStep.FinishStep(endingMark);
        }

        // Update is called once per frame
        void Update()
        {
            if(!paused)
            {
                // Unscaled time keeps the timer counting even with Time.timeScale at 0; with
                // endTime 3 the step finishes on the first unpaused frame after more than 3 real
                // seconds.
                currentTime += Time.unscaledDeltaTime;
                
                if(currentTime > endTime)
                    tutorialStep.FinishStep(endingMark);
            }
        }

        void RemoveSkipStepButton()
        {
            tutorialUI.RemoveSkipTutorialStepButton();
        }
    }
}
