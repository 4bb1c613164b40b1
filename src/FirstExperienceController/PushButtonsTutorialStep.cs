/*
 * Tutorial step that adds nothing of its own to the base step.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityStandardAssets.CrossPlatformInput;

namespace FirstExperienceController
{
    public class PushButtonsTutorialStep : TutorialStep
    {
        
    }
}
