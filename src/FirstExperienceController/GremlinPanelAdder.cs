/*
 * Tutorial-step effect that shows a gremlin dialog on the step's fade layer, with a chosen
 * emotion, title and message keys, and removes it when the effect finishes. The start button ends
 * the step with okButtonEndingMark. The skip button is shown only when isSkipAvailable is set and
 * ends the step with skipButtonEndingMark.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FirstExperienceController
{
    [RequireComponent(typeof(TutorialStep))]
    public class GremlinPanelAdder : AdditionalEffect
    {
        [SerializeField]
        private bool isSkipAvailable = false;

        [SerializeField]
        private GremlinEmotion emotion;

        [SerializeField]
        private string panelName = string.Empty;

        [SerializeField]
        private string[] panelMainTexts = { };

        [SerializeField]
        private string startButtonText = string.Empty;

        /// <summary>
        /// When false, the start button gets no listener from this effect, so pressing it does not
        /// finish the step here.
        /// </summary>
        [SerializeField]
        private bool addEndTutorialStepOnStartClicked = true;

        [SerializeField]
        private TutorialStepEndingMark okButtonEndingMark = TutorialStepEndingMark.straight;

        /// <summary>
        /// By default, a skip ends the step with a different mark than the start button does.
        /// </summary>
        [SerializeField]
        private TutorialStepEndingMark skipButtonEndingMark = TutorialStepEndingMark.incorrect1;

        private TutorialStep step;
        private TutorialUI tutorialUI;
        private RectTransform gremlinPanel;

        #region publicMethods
        public override void InitEffect()
        {
            base.InitEffect();
            InitReferences();
            ShowGremlinPanel();
        }

        public override void FinishEffect()
        {
            base.FinishEffect();
            FlushGremlinPanel();
        }
        #endregion

        #region privateMethods
        private void InitReferences()
        {
            // Fetched once; RequireComponent guarantees the TutorialStep exists.
            if (step == null)
            {
                step = this.GetComponent<TutorialStep>();
                tutorialUI = step.tutorialUI;
            }
        }

        private void ShowGremlinPanel()
        {
            if (addEndTutorialStepOnStartClicked)
            {
                // The skip callback is passed in both branches; GremlinCustomPanel sets the skip
                // button's visibility from isSkipAvailable.
                gremlinPanel = GremlinCustomPanel.ShowGremlinPanel(panelName, panelMainTexts, startButtonText, FinishStep, tutorialUI.Fade, emotion, SkipStepRequest, isSkipAvailable);
            }
            else
            {
                gremlinPanel = GremlinCustomPanel.ShowGremlinPanel(panelName, panelMainTexts, startButtonText, null, tutorialUI.Fade, emotion, SkipStepRequest, isSkipAvailable);
            }

            tutorialUI.AddCustomPanel(gremlinPanel, -1f, -1f);
        }

        private void FlushGremlinPanel()
        {
            tutorialUI.RemoveCustomPanel(gremlinPanel);
        }

        private void FinishStep()
        {
            step.FinishStep(okButtonEndingMark);
        }

        private void SkipStepRequest()
        {
            step.FinishStep(skipButtonEndingMark);
        }
        #endregion
    }
}
