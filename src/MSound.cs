/// <summary>
/// The volume of the game's sounds; SoundPlayer gives it to the sound source.
/// </summary>
public static class MSound
{
	public static float volume { get; set; } = 1f;
}
