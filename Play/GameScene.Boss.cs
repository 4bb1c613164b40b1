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

		// The stage spawns the boss alone, as it spawns its enemies: its death opens the way on.
		GameObject stage = Object.FindObjectOfType<ManagerGameProgress.ManagerGameProgress>().transform.Find("Level1/Stage2").gameObject;
		Inspector.Set(stage.GetComponent<ManagerGameProgress.Stage>(), ("levelData", new[] { new ManagerGameProgress.Stage.Data { characterType = CharacterType.boss, count = 1 } }));

		GameObject moves = new GameObject("BossMoves", typeof(RectTransform));
		moves.transform.SetParent(hud.transform);
		ButtonMovesMainHero buttons = moves.AddComponent<ButtonMovesMainHero>();
		Inspector.Set(buttons, ("_buttonMoves", new[]
		{
			CounterButton(moves, "KickCounter", hero, buttons),
			CounterButton(moves, "ShockWaveCounter", hero, buttons)
		}));
	}

	/// <summary>
	/// The prefab of the boss's spawn point, whose NPC is the boss, of the enemy fraction.
	/// </summary>
	private static GameObject BossSpawnPoint()
	{
		return Engine.BuildAsset(() =>
		{
			GameObject boss = new GameObject("Boss");
			boss.tag = "Boss";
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

			GameObject point = new GameObject("BossSpawnPoint");
			Inspector.Set(point.AddComponent<SpawnPointNPCAsset>(), ("_npcPrefab", boss.transform)).Npc_Type = NpcTypes.NpcType.bosses;
			return point;
		});
	}

	/// <summary>
	/// A counter button, hidden until the boss's move shows it.
	/// </summary>
	private static GameObject CounterButton(GameObject moves, string name, GameObject hero, ButtonMovesMainHero buttons)
	{
		GameObject button = new GameObject(name, typeof(RectTransform));
		button.transform.SetParent(moves.transform);
		button.AddComponent<Image>();
		Button click = button.AddComponent<Button>();
		GTAThirdPersonCharacter character = hero.GetComponent<GTAThirdPersonCharacter>();
		UnityEventTools.AddPersistentListener(click.onClick, () => character.MakeHitBoss(GameObject.FindGameObjectWithTag("Boss").transform));
		UnityEventTools.AddPersistentListener(click.onClick, buttons.ResetState);
		button.SetActive(false);
		return button;
	}
}
