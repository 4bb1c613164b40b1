/*
 * Turns movement joystick input into tutorial step progress. Update sums the absolute Horizontal
 * and Vertical values times 0.01 into currentProcess each frame. Each of four fixed thresholds
 * adds _processingSpeed to the sibling ProcessTutorialStep the first time it is reached.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace FirstExperienceController
{
    /// <summary>
    /// Same scheme as the camera changer, using the movement axes and fixed thresholds 0.25, 0.5,
    /// 0.75 and 1.
    /// </summary>
    [RequireComponent(typeof(ProcessTutorialStep))]
    public class MoveJoystickProcessChanger : MonoBehaviour
    {
        /// <summary>
        /// Cached in Start; RequireComponent makes sure the object carries one.
        /// </summary>
        ProcessTutorialStep processTutorialStep;

        const string _horizontal = "Horizontal";
        const string _vertical = "Vertical";

        float _processingSpeed = 0.25f;

        /// <summary>
        /// Latch per threshold; once all four are set, currentProcess keeps growing but nothing
        /// more is added.
        /// </summary>
        bool thirdThresholdPassed;
        bool firstThresholdPassed;
        bool fourthThresholdPassed;
        bool secondThresholdPassed;

        float currentProcess = 0;

        void Start()
        {
            processTutorialStep = GetComponent<ProcessTutorialStep>();
        }

        void Update()
        {
            // Direction is ignored; only total absolute deflection counts.
            currentProcess += (Mathf.Abs(CrossPlatformInputManager.GetAxis(_horizontal)) + Mathf.Abs(CrossPlatformInputManager.GetAxis(_vertical))) * 0.01f;
            // The checks run in order as separate ifs, so a frame that jumps from 0.7 to 1.1
            // passes the third and fourth thresholds and adds 0.5.
            if (!firstThresholdPassed && currentProcess >= 0.25f)
            {
                processTutorialStep.Progress += _processingSpeed;
                firstThresholdPassed = true;
            }
            if (!secondThresholdPassed && currentProcess >= 0.5f)
            {
                processTutorialStep.Progress += _processingSpeed;
                secondThresholdPassed = true;
            }
            if (!thirdThresholdPassed && currentProcess >= 0.75f)
            {
                processTutorialStep.Progress += _processingSpeed;
                thirdThresholdPassed = true;
            }
            if (!fourthThresholdPassed && currentProcess >= 1f)
            {
                processTutorialStep.Progress += _processingSpeed;
                fourthThresholdPassed = true;
            }
        }
    }
}
