/*
 * Attaches a custom animation prefab to one tutorial UI element and removes it when the effect
 * finishes. The element may not exist yet, so the attach is tried at init and again each unpaused
 * frame until it succeeds; the added flag then stops further tries and tells RemoveCustomAnimation
 * there is something to undo.
 */
using UnityEngine;

namespace FirstExperienceController
{
    [RequireComponent(typeof(TutorialStep))]
    public class TargetCustomAnimationAdder : AdditionalEffect
    {
        TutorialStep tutorialStep;
        TutorialUI tutorialUI;

        [SerializeField] UIElement buttonToAddAnimation;
        [SerializeField] RectTransform customAnimationPrefab;

        bool added = false;
        /// <summary>
        /// Instance returned by AddCustomAnimation, kept so the same object can be handed back to
        /// RemoveCustomAnimation.
        /// </summary>
        RectTransform addedAnimation;

        public override void InitEffect()
        {
            base.InitEffect();
            InitReferences();
            AddTargetAnination();
        }

        public override void FinishEffect()
        {
            // If the element never appeared, added is still false and nothing is removed.
            RemoveCustomAnimation();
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

        void Update()
        {
            if(!paused)
                AddTargetAnination();
        }

        void AddTargetAnination()
        {
            if (!added)
            {
                RectTransform buttonTransform = null;

                var element = tutorialUI.GetExternalElement(buttonToAddAnimation);
                // Joystick elements take the animation on their first child, other elements on
                // their own RectTransform; in each case that transform is passed as both transform
                // arguments.
                switch (buttonToAddAnimation)
                {
                    case UIElement.joystick:
                        // A null element leaves added false, so Update asks again on the next
                        // frame.
                        if (element != null)
                        {
                            buttonTransform = element.transform.GetChild(0).GetComponent<RectTransform>();

                            addedAnimation = tutorialUI.AddCustomAnimation(customAnimationPrefab, buttonTransform, buttonTransform);
                            added = true;
                        }
                        break;
                    case UIElement.flyJoystick:
                        if (element != null)
                        {
                            buttonTransform = element.transform.GetChild(0).GetComponent<RectTransform>();

                            addedAnimation = tutorialUI.AddCustomAnimation(customAnimationPrefab, buttonTransform, buttonTransform);
                            added = true;
                        }
                        break;
                    default:
                        if (element != null)
                        {
                            buttonTransform = element.GetComponent<RectTransform>();

                            addedAnimation = tutorialUI.AddCustomAnimation(customAnimationPrefab, buttonTransform, buttonTransform);
                            added = true;
                        }
                        break;
                }
            }


        }

        void RemoveCustomAnimation()
        {
            if (added)
            {
                tutorialUI.RemoveCustomAnimation(addedAnimation);
                added = false;
            }
        }
    }
}
