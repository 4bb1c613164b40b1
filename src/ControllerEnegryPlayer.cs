using System;

/// <summary>
/// The hero's energy as the HUD needs it, fed by the hero: LowEnergyPlayer when it falls to 17% of
/// its maximum or below, RestoreEnergyPlayer when it comes back above.
/// </summary>
public static class ControllerEnegryPlayer
{
	public static event Action LowEnergyPlayer;

	public static event Action RestoreEnergyPlayer;

	private static float currentEnergy = 1f;

	private static float maxEnergy = 1f;

	/// <summary>
	/// Takes the hero's new energy, and raises the event of the side of 17% it has crossed to.
	/// </summary>
	public static void SetEnergy(float current, float max)
	{
		bool wasLow = currentEnergy <= maxEnergy * ControllerHealthPlayer.LowShare;
		currentEnergy = current;
		maxEnergy = max;
		bool low = currentEnergy <= maxEnergy * ControllerHealthPlayer.LowShare;
		if (low && !wasLow && LowEnergyPlayer != null)
		{
			LowEnergyPlayer();
		}
		else if (!low && wasLow && RestoreEnergyPlayer != null)
		{
			RestoreEnergyPlayer();
		}
	}
}
