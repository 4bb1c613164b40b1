/// <summary>
/// The volume of the game's music; SoundPlayer gives it to the music source.
/// </summary>
public static class MMusic
{
	public static float volume { get; set; } = 1f;
}
