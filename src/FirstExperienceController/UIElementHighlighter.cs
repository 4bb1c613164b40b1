/*
 * Highlights a set of tutorial UI elements with a pulsing colored outline and, when allot is set,
 * also allots them, undoing both when the effect finishes. Elements missing at init are looked up
 * again each unpaused frame; the added flags and highlightedElements, both indexed like
 * uiElementsToHighLight, record which were found and what to clear later.
 */
using UnityEngine;

namespace FirstExperienceController
{
    [RequireComponent(typeof(TutorialStep))]
    public class UIElementHighlighter : AdditionalEffect
    {
        TutorialStep step;
        TutorialUI tutorialUI;

        UIManagebleElement[] highlightedElements;

        /// <summary>
        /// When true, each found element also goes to AllotUIElement, and ClearHighlights calls
        /// ClearAllot for it.
        /// </summary>
        [SerializeField] bool allot = false;
        [SerializeField] UIElement[] uiElementsToHighLight = new UIElement[] { };
        [SerializeField] Color color = Color.white;
        [SerializeField] int outlineOffset = 1;
        [SerializeField] float frequency = 1;


        /// <summary>
        /// One flag per configured element; a true entry stops further lookups for that index.
        /// </summary>
        bool[] added = new bool[0];

        public override void InitEffect()
        {
            base.InitEffect();
            InitPreferences();

            InitHighlights();
        }

        public override void FinishEffect()
        {
            ClearHighlights();
            base.FinishEffect();
        }

        void InitPreferences()
        {
            if(step == null)
            {
                step = GetComponent<TutorialStep>();
                tutorialUI = step.tutorialUI;
            }
            // Both arrays are rebuilt on each init, so a repeated InitEffect starts with every
            // element unfound.
            added = new bool[uiElementsToHighLight.Length];
            highlightedElements = new UIManagebleElement[uiElementsToHighLight.Length];
        }

        void Update()
        {
            if(!paused)
                InitHighlights();
        }


        void InitHighlights()
        {
            for(int i = 0; i < uiElementsToHighLight.Length; i++)
            {
                if(!added[i])
                {
                    var element = tutorialUI.GetExternalElement(uiElementsToHighLight[i]);
                    if (element != null)
                    {
                        tutorialUI.HighlightUIElement(element, color, outlineOffset, frequency);
                        if(allot)
                        {
                            tutorialUI.AllotUIElement(uiElementsToHighLight[i]);
                        }
                        // The element object is stored rather than the enum value because the
                        // clear calls take the element.
                        highlightedElements[i] = element;
                        added[i] = true;
                    }
                }
            }
        }

        void ClearHighlights()
        {
            for(int i = 0; i < added.Length; i++)
            {
                tutorialUI.ClearHighLight(highlightedElements[i]);
                if (allot)
                {
                    tutorialUI.ClearAllot(highlightedElements[i]);
                }
            }
        }        
    }

}
