/*
 * Tutorial step that ends once the player changes the current enemy. With the custom animation on,
 * it finds the inactive enemy and projects a point one unit above it onto the screen. If that
 * point lies in the allowed area, the tap animation is shown there; otherwise the step ends at
 * once. EndTutorialStep is both the event handler and the direct exit: it unsubscribes, makes the
 * stored inactive enemy current, removes the animation and finishes with endingMark.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

namespace FirstExperienceController
{
    public class ChooseEnemyShortTutorialStep : TutorialStep
    {
        [SerializeField] bool useCustomAnimation;
        [SerializeField] RectTransform customAnimation;
        /// <summary>
        /// Bounds for the normalized screen point: x must lie above 0.5 minus x and below twice x,
        /// and the same for y; with the default 0.4 each axis accepts 0.1 to 0.8.
        /// </summary>
        [SerializeField] Vector2 customAnimationScreenClump = new Vector2(0.4f, 0.4f);
        [SerializeField] TutorialStepEndingMark endingMark = TutorialStepEndingMark.straight;
        GTAThirdPersonCharacter inactive;
        RectTransform tapAnimation;

        void Start()
        {
            if (useCustomAnimation)
            {
                inactive = FightningController.Instance.GetInactiveEnemy();
                if (inactive != null)
                {
                    var inactiveEnemyTransform = FightningController.Instance.GetInactiveEnemy().transform;
                    var positionOfInactive = inactiveEnemyTransform.position + Vector3.up;
                    var screenPositionOfInactive = Camera.main.WorldToScreenPoint(positionOfInactive);
                    // Dividing pixels by the screen size puts the point in the 0 to 1 range on
                    // each axis, which is the form the bounds check and AddCustomAnimation take.
                    var screenPositionOfInactiveConverted = new Vector2(screenPositionOfInactive.x / Screen.width, screenPositionOfInactive.y / Screen.height);
                    if (screenPositionOfInactiveConverted.x > 0.5f - customAnimationScreenClump.x && screenPositionOfInactiveConverted.x < customAnimationScreenClump.x * 2
                        && screenPositionOfInactiveConverted.y > 0.5f - customAnimationScreenClump.y && screenPositionOfInactiveConverted.y < customAnimationScreenClump.y * 2)
                    {
                        tapAnimation = tutorialUI.AddCustomAnimation(customAnimation, screenPositionOfInactiveConverted.x, screenPositionOfInactiveConverted.y);
                    }
                    else
                    {
                        EndTutorialStep(null);
                        return; // hard code error check
                    }
                }
                else
                {
                    EndTutorialStep(null);
                    return; // hard code error check 
                }
            }
            FightningController.Instance.OnChangeCurrentEnemy += EndTutorialStep;
            tutorialUI.SetMessage(message);
        }

        void EndTutorialStep(GameObject obj)
        {
            FightningController.Instance.OnChangeCurrentEnemy -= EndTutorialStep;
            if (inactive != null)
            {
                FightningController.Instance.SetCurrentEnemy(inactive);
            }
            if (tapAnimation != null)
            {
                tutorialUI.RemoveCustomAnimation(tapAnimation);
            }
            FinishStep(endingMark);
        }
    }
}
