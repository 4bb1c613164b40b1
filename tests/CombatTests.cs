/*
 * Exercises the fight system through FightningController and scripted input. Returning starts a
 * player past the tutorial with strength 2, set apart from other NPCs. Enemy spawns an enemy NPC
 * with chosen health at an offset from the hero, and Hit presses Fire1 and ends the attack
 * animation by hand. The asserts imply 10 damage per punch and 15 for the super attack, which
 * needs a full combo of five. The tests cover the combo, the super attack, the counter (Fire3)
 * stunning only an enemy winding up, a ranged weapon after backing away, and how the current and
 * nearest enemies are picked.
 */
using StandIn;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class CombatTests
{
	/// <summary>
	/// A start after the tutorial (whose pause would stop the fight), with the hero strong enough
	/// (strength 2) for his counterattack to stun, standing away from the scene's other NPCs.
	/// </summary>
	private static Play Returning()
	{
		Play play = Play.Returning(("Player_Strength", 2));
		Hero().transform.position = new Vector3(40f, 0f, -40f);
		return play;
	}

	private static GTAThirdPersonCharacter Hero()
	{
		return Host.Find("Hero").GetComponent<GTAThirdPersonCharacter>();
	}

	/// <summary>
	/// An enemy NPC of the scene's kind, with the health, at a distance in front of the hero.
	/// </summary>
	private static AICharacter Enemy(string name, float health, float x, float z)
	{
		Transform prefab = GameScene.NpcPrefab(name, CharacterFraction.Enemy);
		// _maxHealth is set on the prefab itself, before instantiating, so the clone starts with
		// it; later spawns from the same prefab copy it too, which is why every call sets it anew.
		Inspector.Set(prefab.GetComponent<CharLife>(), ("_maxHealth", health));
		// x and z are offsets from the hero; the 180° turn about y makes the NPC face -z, toward
		// the hero when it stands at positive z.
		Transform enemy = Object.Instantiate(prefab, Hero().transform.position + new Vector3(x, 0f, z), Quaternion.Euler(0f, 180f, 0f));
		// The plain name lets "show Brute" and similar commands find the NPC without "(Clone)".
		enemy.name = name;
		return enemy.GetComponent<AICharacter>();
	}

	/// <summary>
	/// Fire1, and the attack animation's end.
	/// </summary>
	private static void Hit(Play play)
	{
		// OnEndAnimationAttack is sent by hand as the attack animation's end, so the next Hit
		// starts a new punch.
		play.Run("press Fire1", "wait 0.1", "send Hero OnEndAnimationAttack");
	}

	[Fact]
	public void HitsBuildTheComboTheSuperAttackLandsAndTheDeadEnemyLeavesTheFight()
	{
		using (Play play = Returning())
		{
			GTAThirdPersonCharacter brute = Enemy("Brute", 100f, 0f, 1.5f).TPC;
			play.Run("wait 0.2");
			// Five punches of 10 take the Brute from 100 to 50 and fill the combo to 5/5.
			for (int i = 0; i < 5; i++)
			{
				Hit(play);
			}
			Assert.Contains("[combo 5/5]", play.Run("show Hero"));
			Assert.Contains("[health 50/100]", play.Run("show Brute"));

			// The super attack empties the combo and takes 15 more, 50 to 35, knocking the Brute
			// down.
			play.Run("press Fire2", "wait 0.1");
			Assert.Contains("[combo 0/5]", play.Run("show Hero"));
			string shown = play.Run("show Brute");
			Assert.True(shown.Contains("[knocked down] [health 35/100]"), shown);
			Assert.True(Hero().IsSuperAttake);
			play.Run("send Hero OnEndAnimationAttack", "wait 1");

			// Four punches of 10 take the remaining 35 below zero, after which the dead Brute must
			// be neither in Enemies nor the current enemy.
			for (int i = 0; i < 4; i++)
			{
				Hit(play);
			}
			Assert.Contains("nothing active at Brute", play.Run("show Brute"));
			Assert.DoesNotContain(brute, FightningController.Instance.Enemies);
			Assert.NotSame(brute, FightningController.Instance.CurrentEnemy);
		}
	}

	[Fact]
	public void TheSuperAttackWaitsForAFullCombo()
	{
		using (Play play = Returning())
		{
			CharLife brute = Enemy("Brute", 100f, 0f, 1.5f).GetComponent<CharLife>();
			play.Run("wait 0.2");
			Hit(play);
			Hit(play);
			// Fire2 at combo 2 does nothing: health stays at 80 after two punches, and ComboIndex
			// stays 2.
			play.Run("press Fire2", "wait 0.1", "send Hero OnEndAnimationAttack");
			Assert.Equal(80f, brute.currentHealth);
			Assert.Equal(2, FightningController.Instance.ComboIndex);

			bool ready = false;
			// Subscribed only after the failed attempt; it must fire on the fifth punch (2 + 3)
			// and not before.
			FightningController.Instance.OnSuperAttackReady += () => ready = true;
			Hit(play);
			Hit(play);
			Assert.False(ready);
			Hit(play);
			Assert.True(ready);
			play.Run("press Fire2", "wait 0.1");
			// Three more punches take 80 to 50, then the super attack takes 15 to reach 35 and
			// resets the combo.
			Assert.Equal(35f, brute.currentHealth);
			Assert.Equal(0, FightningController.Instance.ComboIndex);
		}
	}

	[Fact]
	public void TheCounterOnlyStunsAnEnemyWindingUp()
	{
		using (Play play = Returning())
		{
			// The Brute stands in front (z 1.5) and becomes the current enemy on the first hit;
			// the Sneak stands to the side (x 1.5).
			AICharacter current = Enemy("Brute", 100f, 0f, 1.5f);
			AICharacter other = Enemy("Sneak", 100f, 1.5f, 0f);
			play.Run("wait 0.2");
			Hit(play);
			other.Attack(Hero().transform);
			Assert.Same(current.TPC, FightningController.Instance.CurrentEnemy);

			// Fire3 pressed before any wind-up stuns nothing: the Sneak's TPCState stays null and
			// neither the button nor the marker is active.
			play.Run("press Fire3", "wait 0.1");
			Assert.Null(other.TPC.TPCState);
			Assert.Contains("nothing active at HUD/ContrAttackButton", play.Run("show HUD/ContrAttackButton"));
			Assert.Contains("nothing active at ContrAttackTargets/ContrAttackImage(Clone)", play.Run("show ContrAttackTargets/ContrAttackImage(Clone)"));

			// Polls up to 200 frames of 0.03 s, about 6 s, until a counter-attack target
			// registers.
			for (int i = 0; i < 200 && ContrAttackTargetManager.ContrAttackTargets.Count == 0; i++)
			{
				play.Run("wait 0.03");
			}
			string marker = play.Run("show ContrAttackTargets");
			Assert.Contains("ContrAttackImage(Clone) [image red]", marker);
			Assert.DoesNotContain("filled", marker);
			Assert.Contains("ContrAttackButton [image]", play.Run("wait 0.03", "show HUD/ContrAttackButton"));
			// The log is kept so that a failed stun check prints it together with the Sneak's
			// state.
			string log = play.Run("press Fire3", "wait 0.6");
			string shown = play.Run("show Sneak");
			Assert.True(shown.Contains("[stunned]"), log + shown);
			Assert.Contains("nothing active at HUD/ContrAttackButton", play.Run("show HUD/ContrAttackButton"));
		}
	}

	[Fact]
	public void FireWithARangedWeaponAfterBackingAwayFromTheFightThrowsNothing()
	{
		using (Play play = Returning())
		{
			Enemy("Brute", 100f, 0f, 1.5f);
			play.Run("wait 0.2");
			Hit(play);
			play.Run("axis Vertical -1", "wait 0.1", "axis Vertical 0");
			// The weapon is added to the inventory before it is taken, after the hero backed out
			// of reach.
			Hero().GetComponent<Inventory>().AddWeapon(WeaponID.trumpet);
			Hero().TakeWeapon(WeaponID.trumpet);
			Assert.DoesNotContain("Exception", play.Run("press Fire1", "release Fire1"));
		}
	}

	[Fact]
	public void ThePunchHitsTheEnemyHeFacesNotAFarOneThatJoinedFirst()
	{
		using (Play play = Returning())
		{
			// The far enemy, 15 units away, joins the fight first through Attack, yet the 1.5-unit
			// one in front takes the 10-point punch (100 to 90).
			AICharacter far = Enemy("Far", 100f, 0f, 15f);
			CharLife near = Enemy("Near", 100f, 0f, 1.5f).GetComponent<CharLife>();
			play.Run("wait 0.2");
			far.Attack(Hero().transform);
			Hit(play);
			Assert.Equal(90f, near.currentHealth);
			Assert.Contains("[fighting Near of", play.Run("show Hero"));
		}
	}

	[Fact]
	public void ADeadEnemyIsNoLongerTheNearest()
	{
		using (Play play = Returning())
		{
			// With 20 health the near enemy dies on the second punch (20, 10, 0), after which the
			// far one must be both nearest and current.
			AICharacter near = Enemy("Near", 20f, 0f, 1.5f);
			AICharacter far = Enemy("Far", 100f, 3f, 3f);
			play.Run("wait 0.2");
			Hit(play);
			far.Attack(Hero().transform);
			Assert.Same(near.TPC, FightningController.Instance.GetNearEnemy());

			Hit(play);
			play.Run("wait 0.1");
			Assert.Same(far.TPC, FightningController.Instance.GetNearEnemy());
			Assert.Same(far.TPC, FightningController.Instance.CurrentEnemy);
			Assert.DoesNotContain(near.TPC, FightningController.Instance.Enemies);
		}
	}
}
