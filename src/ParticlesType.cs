/// <summary>
/// The icons that UIParticlesManager flies to the HUD.
/// </summary>
public enum ParticlesType
{
	UICollectGold,
	UICollectXP,
	UICollectHP,
	UICollectEnergy
}
