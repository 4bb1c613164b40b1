using StandIn;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

/// <summary>
/// The boss fight: the boss, held alone by the first level's last stage, ahead on the street; the
/// hero's body blocking; and the HUD's two counter buttons under ButtonMovesMainHero (the kick's and
/// the shock wave's), each a counter blow at the boss that hides them.
/// </summary>
public static partial class GameScene
{
	private static void BuildBoss(GameObject hud)
	{
		GameObject hero = GameObject.FindGameObjectWithTag("Player");
		hero.AddComponent<BodyBlocking>();

		GameObject stage = Object.FindObjectOfType<ManagerGameProgress.ManagerGameProgress>().transform.Find("Level1/Stage2").gameObject;
		GameObject boss = new GameObject("Boss");
		boss.tag = "Boss";
		boss.transform.SetParent(stage.transform);
		boss.transform.localPosition = new Vector3(0f, 0f, 4f);
		boss.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
		boss.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController("BossAnimator");
		boss.AddComponent<Rigidbody>();
		CapsuleCollider capsule = boss.AddComponent<CapsuleCollider>();
		capsule.center = new Vector3(0f, 1.1f, 0f);
		capsule.height = 2.2f;
		capsule.radius = 0.45f;
		boss.AddComponent<NavMeshAgent>();
		GTAThirdPersonCharacter character = boss.AddComponent<GTAThirdPersonCharacter>();
		character.characterFraction = CharacterFraction.Enemy;
		GameObject fists = new GameObject("Fists");
		fists.transform.SetParent(boss.transform);
		character.currentWeapon = fists.AddComponent<Weapon>();
		boss.AddComponent<CharLife>();
		boss.AddComponent<RagdollHelper>();
		AICharacterBoss ai = boss.AddComponent<AICharacterBoss>();
		ai.KnockDownProbability = 1f;
		Inspector.Set(ai, ("isSuperBoss", true), ("_mask", (LayerMask)1), ("onAttackBoss", new AICharacterBoss.EventAttackBoss()));
		boss.AddComponent<BossPushes>();
		boss.AddComponent<BodyBlocking>();
		// The stage holds the boss alone: its death opens the way on.
		Inspector.Set(stage.GetComponent<ManagerGameProgress.Stage>(), ("levelData", new ManagerGameProgress.Stage.Data[0]));

		GameObject moves = new GameObject("BossMoves", typeof(RectTransform));
		moves.transform.SetParent(hud.transform);
		ButtonMovesMainHero buttons = moves.AddComponent<ButtonMovesMainHero>();
		Inspector.Set(buttons, ("_buttonMoves", new[]
		{
			CounterButton(moves, "KickCounter", hero, boss, buttons),
			CounterButton(moves, "ShockWaveCounter", hero, boss, buttons)
		}));
	}

	/// <summary>
	/// A counter button, hidden until the boss's move shows it.
	/// </summary>
	private static GameObject CounterButton(GameObject moves, string name, GameObject hero, GameObject boss, ButtonMovesMainHero buttons)
	{
		GameObject button = new GameObject(name, typeof(RectTransform));
		button.transform.SetParent(moves.transform);
		button.AddComponent<Image>();
		Button click = button.AddComponent<Button>();
		UnityEventTools.AddObjectPersistentListener(click.onClick, hero.GetComponent<GTAThirdPersonCharacter>().MakeHitBoss, boss.transform);
		UnityEventTools.AddPersistentListener(click.onClick, buttons.ResetState);
		button.SetActive(false);
		return button;
	}
}
