/*
 * Shows comix number index when the step starts and links the two, so the end of the comix
 * finishes the step with endingMark and the end of the step ends the comix.
 */
using UnityEngine;

namespace FirstExperienceController
{
    [RequireComponent(typeof(TutorialStep))]
    public class ShowComixAdditionalEffect : AdditionalEffect
    {
        TutorialStep step;
        Comix comix;

        [SerializeField] int index;
        [SerializeField] TutorialStepEndingMark endingMark = TutorialStepEndingMark.straight;

        public override void InitEffect()
        {
            base.InitEffect();
            InitReferences();
        }

        void InitReferences()
        {
            step = GetComponent<TutorialStep>();
            comix = ComixController.Instance.ShowComix(index);

            step.OnStepFinished += OnEndStep;

            if (comix != null)
                comix.OnEndComix += EndTutorialStep;
        }

        void OnEndStep(TutorialStepEndingMark mark)
        {
            if (comix != null)
            {
                // Unsubscribing first means an OnEndComix raised during EndComix no longer reaches
                // EndTutorialStep.
                comix.OnEndComix -= EndTutorialStep;
                comix.EndComix();
            }
        }

        void EndTutorialStep()
        {
            step.FinishStep(endingMark);
        }
    }
}
