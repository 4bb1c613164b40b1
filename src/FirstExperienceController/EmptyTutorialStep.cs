/*
 * Tutorial step with no behaviour of its own beyond the base step.
 */
namespace FirstExperienceController
{
    public class EmptyTutorialStep : TutorialStep
    {

    }
}
