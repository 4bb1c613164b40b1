/// <summary>
/// The tutorials of the game. The values index the tutorial settings and save keys, so they run
/// from 0.
/// </summary>
public enum TutorialType
{
	tutorial,
	controlsTutorial
}
