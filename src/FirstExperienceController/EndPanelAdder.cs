/*
 * Tutorial-step effect that shows the end-of-tutorial reward panel on the step's fade layer and
 * removes it when the effect finishes. Pressing the panel's start button finishes the step with
 * the straight ending mark, and the panel then collects its rewards.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FirstExperienceController
{
    [RequireComponent(typeof(TutorialStep))]
    public class EndPanelAdder : AdditionalEffect
    {
        [SerializeField]
        private string panelName = string.Empty;

        [SerializeField]
        private string panelMainText = string.Empty;

        [SerializeField]
        private string rewardText = string.Empty;

        [SerializeField]
        private string startButtonText = string.Empty;

        [SerializeField]
        private int goldReward;
        [SerializeField]
        private int expReward;

        /// <summary>
        /// Passed by position to ShowEndPanel, so reward1 to reward4 become energySmall, energyBig,
        /// healthSmall and healthBig. These are paid only after a rewarded video.
        /// </summary>
        [SerializeField]
        private int reward1;
        [SerializeField]
        private int reward2;
        [SerializeField]
        private int reward3;
        [SerializeField]
        private int reward4;

        private TutorialStep step;
        private TutorialUI tutorialUI;
        private RectTransform endPanel;

        #region publicMethods
        public override void InitEffect()
        {
            base.InitEffect();
            InitReferences();
            ShowEndPanel();
        }

        public override void FinishEffect()
        {
            base.FinishEffect();
            FlushEndPanel();
        }
        #endregion

        #region privateMethods
        private void InitReferences()
        {
            // Looked up once; later InitEffect calls reuse the cached step and UI.
            if (step == null)
            {
                step = this.GetComponent<TutorialStep>();
                tutorialUI = step.tutorialUI;
            }
        }

        private void ShowEndPanel()
        {
            // FinishStep is the panel's OnStart callback, so it runs before the panel's own reward
            // collection.
            endPanel = EndTutorialPanel.ShowEndPanel(panelName, panelMainText, startButtonText, rewardText, FinishStep, tutorialUI.Fade, goldReward, expReward, reward1, reward2, reward3, reward4);
            tutorialUI.AddCustomPanel(endPanel, -1f, -1f);
        }

        private void FlushEndPanel()
        {
            tutorialUI.RemoveCustomPanel(endPanel);
        }

        private void FinishStep()
        {
            step.FinishStep(TutorialStepEndingMark.straight);
        }
        #endregion
    }
}
