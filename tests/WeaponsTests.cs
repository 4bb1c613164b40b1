/*
 * Checks weapons and combat around the hero, whom Hero() reads as the GTAThirdPersonCharacter on
 * the Hero object. Each test starts a returning play and drives the hero either with axis and
 * button commands or with direct calls. The tests cover picking up and cycling weapons, the mage's
 * magic ball, ranged targeting, drops from a killed enemy, and an explosion's reach. Scene objects
 * are destroyed to narrow the targets or to stop them interfering.
 */
using StandIn;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class WeaponsTests
{
	private static GTAThirdPersonCharacter Hero()
	{
		return Host.Find("Hero").GetComponent<GTAThirdPersonCharacter>();
	}

	[Fact]
	public void PickupArmsTheHeroNextWeaponSwitchesAndTheFireButtonFollows()
	{
		using (Play play = Play.Returning())
		{
			GTAThirdPersonCharacter hero = Hero();
			Assert.Contains("icon_fist", play.Run("show HUD/FireButton"));
			// Walking right for one second reaches the trumpet pickup. The pickup is removed, the
			// hero holds a RangedWeapon, the fire icon replaces the fist, and the mage gets the
			// Outline material.
			play.Run("axis Horizontal 1", "wait 1", "axis Horizontal 0", "wait 0.6");
			Assert.Null(Host.Find("trumpet"));
			Assert.IsType<RangedWeapon>(hero.currentWeapon);
			Assert.Contains("icon_fire", play.Run("show HUD/FireButton"));
			Material outline = Host.Find("Mage/Body").GetComponent<Renderer>().sharedMaterial;
			Assert.Equal("Outline", outline.name);

			// NextWeapon from the only weapon goes to the empty hand, and a second press returns
			// to the ranged weapon.
			play.Run("press NextWeapon", "wait 0.6");
			Assert.Null(hero.currentWeapon);
			Assert.Contains("icon_fist", play.Run("show HUD/FireButton"));
			play.Run("press NextWeapon");
			Assert.IsType<RangedWeapon>(hero.currentWeapon);
			play.Run("wait 0.6");
			// Unity's == treats the destroyed material as null, so the outline has been removed.
			Assert.True(outline == null);
		}
	}

	[Fact]
	public void TheMagesBallFliesToTheHeroAndHurtsHim()
	{
		using (Play play = Play.Returning())
		{
			// The mage is forced into CastBothHands, makes the ball and throws it at the Hero.
			// After 1.8 seconds the ball has hit, leaving the hero at 90 health, which is 10 below
			// full.
			play.Run("wait 0.3", "state Mage enter CastBothHands 2", "send Mage OnCreateMagicBall", "wait 0.3", "send Mage OnThrowMagicBall Hero", "wait 1.8");
			Assert.Equal(90f, Hero().GetComponent<CharLife>().currentHealth);
		}
	}

	[Fact]
	public void TheMagesBallIsMadeBetweenItsHandsAndThrownWithNoTargetFliesAhead()
	{
		using (Play play = Play.Returning())
		{
			Transform mage = Host.Find("Mage").transform;
			Vector3 between = (mage.Find("LeftHand").position + mage.Find("RightHand").position) / 2f;
			play.Run("wait 0.3", "state Mage enter CastBothHands 2", "send Mage OnCreateMagicBall");
			Transform ball = Host.Find("MagicBall(Clone)").transform;
			Assert.True(Vector3.Distance(between, ball.position) < 0.01f);

			play.Run("wait 0.3");
			// With a null target, the ball flies straight ahead and is more than 3 units from the
			// hands after 0.5 seconds.
			mage.GetComponent<MagicAttack>().OnThrowMagicBall(null);
			play.Run("wait 0.5");
			Assert.True(Vector3.Distance(between, ball.position) > 3f);
		}
	}

	[Fact]
	public void ARangedWeaponAimsAtTheNearestTargetTheLineFollowsAndShotsHurtIt()
	{
		using (Play play = Play.Returning())
		{
			GTAThirdPersonCharacter hero = Hero();
			play.Run("wait 0.2");
			hero.GetComponent<Inventory>().AddWeapon(WeaponID.trumpet);
			hero.TakeWeapon(WeaponID.trumpet);
			// The hero is turned to 90 degrees of yaw, and the other NPCs are destroyed, so the
			// mage is the only target left.
			hero.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
			Object.Destroy(Host.Find("Thugs"));
			Object.Destroy(Host.Find("Civilian"));
			play.Run("wait 1.2");
			Transform mage = Host.Find("Mage").transform;
			Assert.Equal(mage, hero.GetComponent<GTAThirdPersonUserControl>().BattleTarget);
			Assert.Contains("[line", play.Run("show HUD/TargetImage"));

			// Holding the attack for 0.6 seconds brings the mage below its 30 health.
			hero.currentWeapon.StartAttack(hero.strangthParam);
			play.Run("wait 0.6");
			hero.currentWeapon.StopAttack();
			Assert.True(mage.GetComponent<CharLife>().currentHealth < 30f);

			GameObject wall = new GameObject("Wall");
			wall.transform.position = new Vector3(6f, 0f, 2f);
			// The wall's collider is centred 1 unit up and measures 0.5 by 3 by 3, which is enough
			// to block the line to the mage and change the target within 0.1 seconds.
			Inspector.Set(wall.AddComponent<BoxCollider>(), ("m_Center", new Vector3(0f, 1f, 0f)), ("m_Size", new Vector3(0.5f, 3f, 3f)));
			play.Run("wait 0.1");
			Assert.NotEqual(mage, hero.GetComponent<GTAThirdPersonUserControl>().BattleTarget);
		}
	}

	[Fact]
	public void NextWeaponCyclesThroughTheInventoryAndTheEmptyHand()
	{
		using (Play play = Play.Returning())
		{
			GTAThirdPersonCharacter hero = Hero();
			Inventory inventory = hero.GetComponent<Inventory>();
			inventory.AddWeapon(WeaponID.knife);
			inventory.AddWeapon(WeaponID.baseBallRed);
			inventory.AddWeapon(WeaponID.knife);
			string held = string.Empty;
			for (int i = 0; i < 4; i++)
			{
				hero.TakeGun();
				held += (hero.currentWeapon == null ? "hand" : hero.currentWeapon.name) + " ";
			}
			// Worked example: the inventory is knife, bat and knife again. Four TakeGun calls give
			// Knife, BaseBallBat, empty hand, Knife, so the second knife adds no slot. The bat
			// object is removed from the hand when it is switched away.
			Assert.Equal("Knife BaseBallBat hand Knife ", held);
			Assert.Null(Host.Find("Hero/RightHand/BaseBallBat"));
		}
	}

	[Theory]
	[InlineData(true, false)]
	[InlineData(false, true)]
	[InlineData(false, false)]
	public void AKilledEnemyDropsWhatItsSpawnPointAllowsAndTheAidKitHeals(bool aidKit, bool weapon)
	{
		using (Play play = Play.Returning())
		{
			play.Run("wait 0.5");
			Object.Destroy(Host.Find("Thugs"));
			// Destroy takes effect at the end of the frame, so Thugs/ThugPoint can still be found
			// and copied. The copy spawns one thug at 1.5 along z, with the drop flags set by each
			// case.
			SpawnPointNPCAsset point = Object.Instantiate(Host.Find("Thugs/ThugPoint").GetComponent<SpawnPointNPCAsset>());
			point.transform.position = new Vector3(0f, 0f, 1.5f);
			point.throwAidKit = aidKit;
			point.throwWeapon = weapon;
			CharLife thug = point.SpawnNpc().GetComponent<CharLife>();
			play.Run("wait 0.1");
			Assert.Equal(weapon, thug.GetComponent<GTAThirdPersonCharacter>().currentWeapon != null);

			CharLife hero = Hero().GetComponent<CharLife>();
			hero.currentHealth = 50f;
			thug.TakeDamage(100f, hero.gameObject, 0f, 0f);
			play.Run("wait 0.5");
			// Only pickups with "(Clone)" in their names are counted, so weapons placed in the
			// scene are left out.
			int pickups = Object.FindObjectsOfType<Character.Consumables.Weapon>().Count(p => p.name.EndsWith("(Clone)"));
			Assert.Equal(weapon ? 1 : 0, pickups);
			Assert.Equal(aidKit, Host.Find("AidKit(Clone)") != null);

			play.Run("axis Vertical 1", "wait 0.4", "axis Vertical 0", "wait 0.5");
			// Walking forward collects the drops: the aid kit heals the hero from 50 to 80, and a
			// dropped weapon arms the hero.
			Assert.Equal(aidKit ? 80f : 50f, hero.currentHealth);
			Assert.Equal(weapon, Hero().currentWeapon is MeeleeWeapon || Hero().currentWeapon is RangedWeapon);
		}
	}

	[Fact]
	public void ExplosionDamageOnlyReachesWhatIsInItsRadius()
	{
		using (Play play = Play.Returning())
		{
			play.Run("wait 0.5");
			CharLife thug = Host.Find("Thug(Clone)").GetComponent<CharLife>();
			CharLife mage = Host.Find("Mage").GetComponent<CharLife>();
			CharLife hero = Hero().GetComponent<CharLife>();
			// A second collider of the thug's, as a ragdoll's bone has: the blast still hurts it once.
			Inspector.Set(new GameObject("Hips").AddComponent<SphereCollider>(), ("m_Center", Vector3.up), ("m_Radius", 0.2f)).transform.SetParent(thug.transform, false);
			play.Run("send ExplosiveBarrel Start");
			// Worked example: the thug loses 20 divided by its distance to the barrel, once for
			// the thug despite the extra collider. At 2 units it drops from 30 to 20, compared to
			// 3 decimals. The mage and the hero are outside the radius and keep 30 and 100.
			Assert.Equal(30f - 20f / Vector3.Distance(thug.transform.position, Host.Find("ExplosiveBarrel").transform.position), thug.currentHealth, 3);
			Assert.Equal(30f, mage.currentHealth);
			Assert.Equal(100f, hero.currentHealth);
		}
	}
}
