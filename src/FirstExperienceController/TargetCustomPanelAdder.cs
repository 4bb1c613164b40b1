/*
 * Adds a custom panel to the tutorial UI while its step runs. InitEffect takes TutorialUI from the
 * step, instantiates panelPrefab and places it at the targets' centroid. FinishEffect removes it
 * before the base finish.
 */
using UnityEngine;

namespace FirstExperienceController
{
    [RequireComponent(typeof(TutorialStep))]
    public class TargetCustomPanelAdder : AdditionalEffect
    {
        TutorialStep step;
        TutorialUI tutorialUI;

        [SerializeField] RectTransform panelPrefab;

        RectTransform addedPanel;

        [SerializeField] UIElement[] targets = new UIElement[] { };

        public override void InitEffect()
        {
            base.InitEffect();
            InitReferences();
            SpawnPanel();
        }

        public override void FinishEffect()
        {
            RemovePanel();
            base.FinishEffect();
        }

        void InitReferences()
        {
            // step being null marks both references as unset; tutorialUI is read from the step
            // only at that moment.
            if(step == null)
            {
                step = GetComponent<TutorialStep>();
                tutorialUI = step.tutorialUI;
            }
        }

        /// <summary>
        /// The panel is placed at the average world position of all the target elements; an empty
        /// targets array would divide by zero.
        /// </summary>
        void SpawnPanel()
        {
            Vector3 spawnPosition = Vector3.zero;
            for(int i = 0; i < targets.Length; i++)
            {
                spawnPosition += tutorialUI.GetExternalElement(targets[i]).transform.position;
            }
            // For targets at (0,0,0) and (2,4,0), the sum (2,4,0) divided by 2 gives (1,2,0).
            spawnPosition /= targets.Length;

            var panel = Instantiate(panelPrefab);
            // The value returned by AddCustomPanel is kept, so RemovePanel hands that same
            // reference back.
            addedPanel = tutorialUI.AddCustomPanel(panel, spawnPosition);
        }

        void RemovePanel()
        {
            tutorialUI.RemoveCustomPanel(addedPanel);
        }
    }
}
