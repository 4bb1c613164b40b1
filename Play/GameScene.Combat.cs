using StandIn;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Melee combat: the hero's hit and super-hit sounds and particles, the manager of the enemies
/// winding up an attack with the marker it puts over each, and the HUD's counter-attack button,
/// shown while one of them can be countered.
/// </summary>
public static partial class GameScene
{
	private static void BuildCombat(GameObject hud)
	{
		Inspector.Set(GameObject.FindGameObjectWithTag("Player").GetComponent<FightingFX>(),
			("_hitSounds", new[] { CombatClip("hit_1"), CombatClip("hit_2") }),
			("_superHitSound", CombatClip("super_hit")),
			("_hitParticles", Engine.BuildAsset(() => new GameObject("HitParticles").AddComponent<ParticleSystem>())),
			("_superParticles", Engine.BuildAsset(() => new GameObject("SuperParticles").AddComponent<ParticleSystem>())));

		Inspector.Set(new GameObject("ContrAttackTargets").AddComponent<ContrAttackTargetManager>(),
			("_imagePrefub", Engine.BuildAsset(BuildContrAttackImage)));

		HudElement(hud, "ContrAttackButton", UIElement.contrAttackButton);
		new GameObject("ContrAttackButtonHider").AddComponent<AutoHideContrAttackBtn>();
	}

	/// <summary>
	/// The marker over an enemy winding up: a frame and a fill that grows with the wind-up.
	/// </summary>
	private static Transform BuildContrAttackImage()
	{
		GameObject marker = new GameObject("ContrAttackImage", typeof(RectTransform));
		Image frame = marker.AddComponent<Image>();
		GameObject fill = new GameObject("Fill", typeof(RectTransform));
		fill.transform.SetParent(marker.transform);
		Image fillImage = fill.AddComponent<Image>();
		ContrAttackCharImage image = marker.AddComponent<ContrAttackCharImage>();
		image._fillebleImage = fillImage;
		image._paintedImage = new[] { frame, fillImage };
		return marker.transform;
	}

	private static AudioClip CombatClip(string name)
	{
		return AudioClip.Create(name, 22050, 1, 44100, false);
	}
}
