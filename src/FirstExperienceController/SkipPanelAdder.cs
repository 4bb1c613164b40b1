/*
 * Tutorial-step effect that opens the skip-confirmation panel and turns the answer into a step
 * ending. Accepting finishes the step with skipAcceptedEndingMark, and cancelling finishes it with
 * skipCancalledEndingMark.
 */
using UnityEngine;

namespace FirstExperienceController
{
    [RequireComponent(typeof(TutorialStep))]
    public class SkipPanelAdder : AdditionalEffect
    {
        [SerializeField]
        private TutorialStepEndingMark skipAcceptedEndingMark = TutorialStepEndingMark.straight;

        /// <summary>
        /// It has no initializer, so it holds the enum's default value unless it is set in the
        /// inspector.
        /// </summary>
        [SerializeField]
        private TutorialStepEndingMark skipCancalledEndingMark;

        private TutorialStep step;
        private TutorialUI tutorialUI;
        private SkipTutorialPanel skipPanel;

        #region publicMethods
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
        #endregion

        #region privateMethods
        private void InitReferences()
        {
            if (step == null)
            {
                step = this.GetComponent<TutorialStep>();
                tutorialUI = step.tutorialUI;
            }
        }

        private void ShowSkipPanel()
        {
            // Unlike the other adders, this panel is created at the scene root and is not
            // registered with TutorialUI, so FinishEffect destroys it directly.
            skipPanel = SkipTutorialPanel.ShowSkipPanel(OnSkipAccepted, OnSkipCancelled);
        }

        private void FlushSkipPanel()
        {
            Destroy(skipPanel.gameObject);
        }

        private void OnSkipAccepted()
        {
            step.FinishStep(skipAcceptedEndingMark);
        }

        private void OnSkipCancelled()
        {
            step.FinishStep(skipCancalledEndingMark);
        }
        #endregion
    }
}
