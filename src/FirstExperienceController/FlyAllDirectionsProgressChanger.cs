/*
 * Fills the ProcessTutorialStep on the same object while the player holds both the Vertical and Up
 * axes away from zero at once.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace FirstExperienceController
{
    [RequireComponent(typeof(ProcessTutorialStep))]
    public class FlyAllDirectionsProgressChanger : MonoBehaviour
    {
        ProcessTutorialStep processTutorialStep;

        const string up = "Up";
        const string vertical = "Vertical";

        float processingSpeed = 0.25f;

        void Start()
        {
            processTutorialStep = GetComponent<ProcessTutorialStep>();
        }

        void Update()
        {
            if (CrossPlatformInputManager.GetAxis(vertical) != 0 &&
                CrossPlatformInputManager.GetAxis(up) != 0)
            {
                // Progress is added per frame, not per second: with maxProgress 1 the bar fills
                // after four such frames.
                processTutorialStep.Progress += processingSpeed;
            }
        }
    }
}
