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
        ProcessTutorialStep processTutorialStep;

        const string mouseX = "Mouse X";
        const string mouseY = "Mouse Y";

        bool lookedUp;
        bool lookedRight;
        bool lookedDown;
        bool lookedLeft;

        float processingSpeed = 0.25f;

        float currentProgress = 0;

        void Start()
        {
            processTutorialStep = GetComponent<ProcessTutorialStep>();
        }

        void Update()
        {
            // Scaled by 0.01: summed absolute axis values of 100 reach the first threshold.
            // Direction does not matter despite the flag names.
            currentProgress += (Mathf.Abs(CrossPlatformInputManager.GetAxis(mouseX)) + Mathf.Abs(CrossPlatformInputManager.GetAxis(mouseY))) * 0.01f;
            if (!lookedRight && currentProgress >= processingSpeed)
            {
                processTutorialStep.Progress += processingSpeed;
                lookedRight = true;
            }
            if (!lookedLeft && currentProgress >= processingSpeed * 2)
            {
                processTutorialStep.Progress += processingSpeed;
                lookedLeft = true;
            }
            if (!lookedUp && currentProgress >= processingSpeed * 3)
            {
                processTutorialStep.Progress += processingSpeed;
                lookedUp = true;
            }
            if (!lookedDown && currentProgress >= processingSpeed * 4)
            {
                processTutorialStep.Progress += processingSpeed;
                lookedDown = true;
            }
        }
    }
}
