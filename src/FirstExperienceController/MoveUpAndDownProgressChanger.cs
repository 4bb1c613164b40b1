/*
 * Fills the ProcessTutorialStep on the same object once the player has pushed the Up axis both
 * ways, in either order.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace FirstExperienceController
{
    [RequireComponent(typeof(ProcessTutorialStep))]
    public class MoveUpAndDownProgressChanger : MonoBehaviour
    {
        ProcessTutorialStep processTutorialStep;

        bool movedUp;
        bool movedDown;

        const string _up = "Up";

        float _processingSpeed = 0.25f;
        void Start()
        {
            processTutorialStep = GetComponent<ProcessTutorialStep>();
        }

        void Update()
        {
            if (CrossPlatformInputManager.GetAxis(_up) > 0 && !movedUp)
            {
                movedUp = true;
            }
            if (CrossPlatformInputManager.GetAxis(_up) < 0 && !movedDown)
            {
                movedDown = true;
            }
            // The flags never reset, so once both directions have been seen, progress rises by
            // 0.25 every frame with no further input.
            if (movedUp && movedDown)
            {
                processTutorialStep.Progress += _processingSpeed;
            }
        }

    }
}
