using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class NpcsTests
{
	/// <summary>
	/// A start of a player who has finished the tutorial, whose pause would hold the NPCs.
	/// </summary>
	private static Play Returning()
	{
		Play play = new Play();
		PlayerPrefs.SetInt("TutorialNumber0", 1);
		PlayerPrefs.Save();
		// The thug beside the hero holds a weapon chosen at random; seeded, it holds one for close
		// combat, not the trumpet that would hurt the hero from afar before anyone comes close.
		Random.InitState(0);
		play.Start();
		play.Run("wait 0.2");
		return play;
	}

	private static AICharacter Npc(string name)
	{
		return Host.Find(name).GetComponent<AICharacter>();
	}

	[Fact]
	public void SpawnedNpcsPatrolStrollFightBackAndDie()
	{
		using (Play play = Returning())
		{
			AICharacter guard = Npc("Guard(Clone)");
			AICharacter civilian = Npc("Civilian");
			Vector3 civilianStart = civilian.transform.position;
			Assert.True(Vector3.Distance(guard.transform.position, new Vector3(10f, 0f, 10f)) < 0.5f);
			Assert.Contains("Lookout(Clone) at (-10, 0, 12)", play.Run("show Lookout(Clone)"));

			play.Run("wait 3");
			Assert.Equal(AICharacterState.Patrol, guard.CurrentState);
			Assert.InRange(guard.transform.position.z, 14f, 18.1f);
			Assert.NotEqual(civilianStart, civilian.transform.position);

			GameObject hero = Host.Find("Hero");
			CharLife heroLife = hero.GetComponent<CharLife>();
			List<CharLife> died = new List<CharLife>();
			NPCEventMaster.Instance.OnNPCDied += (source, dead) => died.Add(dead);
			guard.GetComponent<CharLife>().TakeDamage(5f, hero, 0f, 0f);
			Assert.Equal(AICharacterState.Attack, guard.CurrentState);
			Assert.Same(hero.transform, guard.AttackTarget);

			// The other enemies saw their fellow hurt and join in; whoever comes first winds up and hits.
			AICharacter[] attackers = Object.FindObjectsOfType<AICharacter>().Where(npc => npc.AttackTarget == hero.transform).ToArray();
			Assert.Contains(Npc("Lookout(Clone)"), attackers);
			bool woundUp = false;
			for (int i = 0; i < 300 && heroLife.currentHealth == heroLife.MaxHealth; i++)
			{
				play.Run("wait 0.03");
				woundUp |= attackers.Any(npc => npc.PreperingMeleeAttackNow);
			}
			Assert.True(woundUp);
			Assert.True(heroLife.currentHealth < heroLife.MaxHealth);
			Assert.Contains(attackers, npc => Vector3.Distance(npc.transform.position, hero.transform.position) < 2f);

			CharLife guardLife = guard.GetComponent<CharLife>();
			guardLife.TakeDamage(100f, hero, 0f, 0f);
			play.Run("wait 0.1");
			Assert.Equal(new[] { guardLife }, died);
			Assert.Null(Host.Find("Guard(Clone)"));

			play.Run("send DebugSpawn Spawn");
			Assert.True(Vector3.Distance(Host.Find("Passerby(Clone)").transform.position, new Vector3(0f, 0f, 1.5f)) < 0.5f);
		}
	}

	[Fact]
	public void DamageReactionsFollowTheFractions()
	{
		using (Play play = Returning())
		{
			AICharacter guard = Npc("Guard(Clone)");
			AICharacter civilian = Npc("Civilian");
			GameObject hero = Host.Find("Hero");

			// Hurt by one of its own fraction: nothing changes.
			guard.GetComponent<CharLife>().TakeDamage(1f, Host.Find("Lookout(Clone)"), 0f, 0f);
			Assert.Equal(AICharacterState.Patrol, guard.CurrentState);

			// A civilian fears the hero (fear below zero): it runs until it is far enough, then calms.
			civilian.GetComponent<CharLife>().TakeDamage(1f, hero, 0f, 0f);
			Assert.Equal(AICharacterState.Escape, civilian.CurrentState);
			float before = Vector3.Distance(civilian.transform.position, hero.transform.position);
			play.Run("wait 1");
			Assert.True(Vector3.Distance(civilian.transform.position, hero.transform.position) > before + 2f);
			civilian.escapeDistance = 5f;
			play.Run("wait 0.2");
			Assert.Equal(AICharacterState.Neutral, civilian.CurrentState);

			// An enemy does not fear the hero: it attacks, and so does the one who saw its fellow hurt.
			guard.GetComponent<CharLife>().TakeDamage(1f, hero, 0f, 0f);
			Assert.Equal(AICharacterState.Attack, guard.CurrentState);
			Assert.Equal(AICharacterState.Attack, Npc("Lookout(Clone)").CurrentState);
		}
	}

	[Fact]
	public void AnAttackerPullsItsTargetOutOfTheCarItEntered()
	{
		using (Play play = Returning())
		{
			AICharacter guard = Npc("Guard(Clone)");
			GameObject hero = Host.Find("Hero");
			GTAThirdPersonCharacter heroMotor = hero.GetComponent<GTAThirdPersonCharacter>();
			guard.Attack(hero.transform);

			heroMotor.SitInCar(Host.Find("Car").transform);
			play.Run("wait 1.2");
			Assert.Equal(AICharacterState.GetOutFromCar, guard.CurrentState);

			play.Run("wait 8");
			Assert.Null(heroMotor.SitInCarController);
			Assert.Equal(AICharacterState.Attack, guard.CurrentState);
		}
	}

	[Fact]
	public void ACalmNpcWithAGunHitByACarTheHeroDrivesShootsAtHim()
	{
		using (Play play = Returning())
		{
			AICharacter thug = Npc("Thug(Clone)");
			thug.GetComponent<CharInventory>().AddWeapon(WeaponID.trumpet);
			thug.TPC.TakeWeapon(WeaponID.trumpet);
			thug.Walk();
			GameObject hero = Host.Find("Hero");
			hero.GetComponent<GTAThirdPersonCharacter>().SitInCar(Host.Find("Car").transform);
			play.Run("wait 1.2");
			Assert.Equal(AICharacterState.Neutral, thug.CurrentState);

			thug.GetComponent<CharLife>().TakeDamage(5f, Host.Find("Car"), 0f, 0f);
			Assert.Equal(AICharacterState.Attack, thug.CurrentState);
			Assert.Same(hero.transform, thug.AttackTarget);
		}
	}

	[Fact]
	public void ASpawnPointWithNoPathStopsItsNpc()
	{
		using (Play play = Returning())
		{
			AICharacter lookout = Npc("Lookout(Clone)");
			play.Run("wait 2");
			Assert.Equal(AICharacterState.None, lookout.CurrentState);
			Assert.True(Vector3.Distance(lookout.transform.position, new Vector3(-10f, 0f, 12f)) < 0.01f);
		}
	}
}
