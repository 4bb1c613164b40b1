using System;

/// <summary>
/// The hero's health as the HUD needs it, fed by the hero's CharLife: LowHealthPlayer when it falls
/// to 17% of its maximum or below, RestoreLowHealthPlayer when it comes back above.
/// </summary>
public static class ControllerHealthPlayer
{
	public const float LowShare = 0.17f;

	public static event Action LowHealthPlayer;

	public static event Action RestoreLowHealthPlayer;

	public static float CurrentHealth { get; private set; }

	public static float MaxHealth { get; private set; }

	/// <summary>
	/// Takes the hero's new health, and raises the event of the side of 17% it has crossed to.
	/// </summary>
	public static void SetHealth(float current, float max)
	{
		bool wasLow = CurrentHealth <= MaxHealth * LowShare;
		CurrentHealth = current;
		MaxHealth = max;
		bool low = CurrentHealth <= MaxHealth * LowShare;
		if (low && !wasLow && LowHealthPlayer != null)
		{
			LowHealthPlayer();
		}
		else if (!low && wasLow && RestoreLowHealthPlayer != null)
		{
			RestoreLowHealthPlayer();
		}
	}
}
