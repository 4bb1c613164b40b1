/*
 * Builds the ground, the main camera and the hero, and puts the fly joystick on the HUD. Other
 * files find the hero by its Player tag and read its FightingFX, CharLife and
 * GTAThirdPersonCharacter, so BuildHero has to run before BuildCombat, BuildLevels and BuildBoss.
 */
using StandIn;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

/// <summary>
/// The hero's world: the ground, the main camera behind the hero, the hero with its motor, control
/// and fighting parts, the NPC event master, and the HUD's fly joystick.
/// </summary>
public static partial class GameScene
{
	private static void BuildHero(GameObject hud)
	{
		GameObject ground = new GameObject("Ground");
		// The box spans y from -1 to 0, so its top face is the floor at height 0.
		Inspector.Set(ground.AddComponent<BoxCollider>(), ("m_Center", new Vector3(0f, -0.5f, 0f)), ("m_Size", new Vector3(500f, 1f, 500f)));

		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0f, 2f, -5f);
		camera.AddComponent<Camera>();

		GameObject hero = new GameObject("Hero");
		hero.tag = "Player";
		GameObject head = new GameObject("Head");
		head.transform.SetParent(hero.transform);
		head.transform.localPosition = new Vector3(0f, 1.6f, 0f);
		// Behaviours sit on the TakeOff and FightingAttack states; the attack's behaviour counts 3
		// animations.
		hero.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController("HeroAnimator", ("TakeOff", new StartAnimationBehaviour()),
			("FightingAttack", Inspector.Set(new FightingBehaviour(), ("animationsCount", 3))));
		hero.AddComponent<Rigidbody>();
		CapsuleCollider capsule = hero.AddComponent<CapsuleCollider>();
		// Center 0.85 with height 1.7 spans y 0 to 1.7, so the hero stands on the ground's top
		// face.
		capsule.center = new Vector3(0f, 0.85f, 0f);
		capsule.height = 1.7f;
		capsule.radius = 0.3f;
		hero.AddComponent<GTAThirdPersonCharacter>().canFly = true;
		hero.AddComponent<GTAThirdPersonUserControl>();
		hero.AddComponent<CharLife>();
		hero.AddComponent<FightningController>();
		hero.AddComponent<RagdollHelper>();
		hero.AddComponent<CheckPlayerParameters>();
		Inspector.Set(hero.AddComponent<FightingFX>(), ("_stunParticles", Engine.BuildAsset(() => new GameObject("StunParticles").AddComponent<ParticleSystem>())));

		new GameObject("NPCEventMaster").AddComponent<NPCEventMaster>();

		HudElement(hud, "FlyJoystick", UIElement.flyJoystick);
	}
}
