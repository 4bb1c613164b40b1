/*
 * Tutorial-step effect that shows a compliment popup on the step's fade layer and removes it after
 * a timeout or when the effect finishes. InitEffect caches the TutorialStep and its TutorialUI,
 * builds the popup and registers it at complimentBarPosition. Update then counts unscaled seconds
 * while the effect is not paused.
 */
using UnityEngine;
using UnityEngine.UI;
namespace FirstExperienceController
{
    [RequireComponent(typeof(TutorialStep))]
    public class ComplimentPanelAdder : AdditionalEffect
    {
        private TutorialStep tutorialStep;
        private TutorialUI tutorialUI;

        [SerializeField]
        private Vector2 complimentBarPosition = Vector2.zero;

        /// <summary>
        /// Reset each time the compliment is shown.
        /// </summary>
        private float currentComplimentTime;

        [SerializeField]
        private string[] complimentTexts = { };

        [SerializeField]
        private float complimentTime = 5f;

        private RectTransform complimentPanel;

        /// <summary>
        /// True from ShowCompliment until FlushCompliment; Update advances the timer only while it
        /// is set.
        /// </summary>
        private bool complimentUsed = false;

        #region PublicMethods
        public override void InitEffect()
        {
            base.InitEffect();
            InitReferences();
            ShowCompliment();
        }

        public override void FinishEffect()
        {
            base.FinishEffect();
            FlushCompliment();
        }
        #endregion

        #region PrivateMethods
        private void InitReferences()
        {
            // Fetched once. RequireComponent guarantees the TutorialStep exists, and later
            // InitEffect calls reuse the cached references.
            if (tutorialStep == null)
            {
                tutorialStep = this.GetComponent<TutorialStep>();
                tutorialUI = tutorialStep.tutorialUI;
            }
        }
        private void ShowCompliment()
        {
            complimentPanel = ComplimentMiniPanel.ShowComplimentPanel(complimentTexts, tutorialUI.Fade);
            tutorialUI.AddCustomPanel(complimentPanel, complimentBarPosition.x, complimentBarPosition.y);
            currentComplimentTime = 0f;
            complimentUsed = true;
        }

        private void FlushCompliment()
        {
            tutorialUI.RemoveCustomPanel(complimentPanel);
            complimentUsed = false;
        }
        #endregion

        #region UnityMethods
        protected virtual void Update()
        {
            if (!paused && complimentUsed)
            {
                // Unscaled time keeps the countdown running even when Time.timeScale is zero. With
                // complimentTime at 5, the popup is removed on the first frame past five seconds.
                currentComplimentTime += Time.unscaledDeltaTime;
                if (currentComplimentTime > complimentTime)
                {
                    FlushCompliment();
                }
            }
        }
        #endregion
    }
}
