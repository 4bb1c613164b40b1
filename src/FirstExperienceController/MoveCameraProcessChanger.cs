/*
 * Turns camera look input into tutorial step progress. Each frame, Update adds the absolute Mouse
 * X and Mouse Y values to currentProgress. The first time that total reaches each of four
 * multiples of processingSpeed, it adds processingSpeed to the ProcessTutorialStep on the same
 * object.
 */
using System;
using UnityStandardAssets.CrossPlatformInput;

namespace FirstExperienceController
{
    using UnityEngine;

    /// <summary>
    /// Accumulates camera axis movement; each 0.25 of accumulated motion adds 0.25 progress once,
    /// four times in all.
    /// </summary>
    [RequireComponent(typeof(ProcessTutorialStep))]
    public class MoveCameraProcessChanger : MonoBehaviour
    {
        /// <summary>
        /// Cached in Start, which Unity runs before the first Update; RequireComponent makes sure
        /// one is present.
        /// </summary>
        ProcessTutorialStep processTutorialStep;

        const string mouseX = "Mouse X";
        const string mouseY = "Mouse Y";

        /// <summary>
        /// Each flag latches once its threshold is met, so that threshold's share is added only
        /// once while currentProgress keeps growing.
        /// </summary>
        bool thirdThresholdPassed;
        bool firstThresholdPassed;
        bool fourthThresholdPassed;
        bool secondThresholdPassed;

        /// <summary>
        /// Serves both as the spacing of the thresholds (0.25, 0.5, 0.75 and 1) and as the amount
        /// added at each one.
        /// </summary>
        float processingSpeed = 0.25f;

        float currentProgress = 0;

        void Start()
        {
            processTutorialStep = GetComponent<ProcessTutorialStep>();
        }

        void Update()
        {
            // Scaled by 0.01: summed absolute axis values of 100 reach the first threshold.
            // Direction does not matter.
            currentProgress += (Mathf.Abs(CrossPlatformInputManager.GetAxis(mouseX)) + Mathf.Abs(CrossPlatformInputManager.GetAxis(mouseY))) * 0.01f;
            // Separate ifs let one frame cross several thresholds; for example, a jump from 0.2 to
            // 0.55 adds 0.5 at once.
            if (!firstThresholdPassed && currentProgress >= processingSpeed)
            {
                processTutorialStep.Progress += processingSpeed;
                firstThresholdPassed = true;
            }
            if (!secondThresholdPassed && currentProgress >= processingSpeed * 2)
            {
                processTutorialStep.Progress += processingSpeed;
                secondThresholdPassed = true;
            }
            if (!thirdThresholdPassed && currentProgress >= processingSpeed * 3)
            {
                processTutorialStep.Progress += processingSpeed;
                thirdThresholdPassed = true;
            }
            if (!fourthThresholdPassed && currentProgress >= processingSpeed * 4)
            {
                processTutorialStep.Progress += processingSpeed;
                fourthThresholdPassed = true;
            }
        }
    }
}
