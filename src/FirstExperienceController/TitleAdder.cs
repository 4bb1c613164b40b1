/*
 * Adds text titles to tutorial UI elements when the effect starts and clears them when it
 * finishes. elementsToAddTitle and titleSettings are parallel arrays read by index, and the
 * RectTransforms AddTitle returns are kept in titles so FlushTitles can hand each back to
 * ClearTitle.
 */
using UnityEngine;

namespace FirstExperienceController
{
    [RequireComponent(typeof(TutorialStep))]
    public class TitleAdder : AdditionalEffect
    {
        TutorialStep step;
        TutorialUI tutorialUI;

        [System.Serializable]
        public class TitleSettings
        {
            public TitlePosition inside;
            public string titleText = string.Empty;
        }

        [SerializeField] public UIElement[] elementsToAddTitle = new UIElement[]{};
        [SerializeField] public TitleSettings[] titleSettings = new TitleSettings[] { };

        RectTransform[] titles = new RectTransform[] { };

        public override void InitEffect()
        {
            base.InitEffect();
            InitReferences();

            AddTitles();
        }

        public override void FinishEffect()
        {
            FlushTitles();
            base.FinishEffect();
        }

        void InitReferences()
        {
            // Reallocated on each init and sized to the element list, giving one slot per element.
            titles = new RectTransform[elementsToAddTitle.Length];

            if(step == null)
            {
                step = GetComponent<TutorialStep>();
                tutorialUI = step.tutorialUI;
            }
        }

        void AddTitles()
        {
            for (int i = 0; i < elementsToAddTitle.Length; i++)
            {
                // titleSettings needs at least as many entries as elementsToAddTitle; entry i
                // supplies the text and TitlePosition for element i.
                titles[i] = tutorialUI.AddTitle(elementsToAddTitle[i], titleSettings[i].titleText, titleSettings[i].inside);
            }
        }

        void FlushTitles()
        {
            for (int i = 0; i < titles.Length; i++)
            {
                tutorialUI.ClearTitle(titles[i]);
            }
        }
    }
}
