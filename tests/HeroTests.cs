/*
 * Drives the hero with host commands and checks how it moves and which state it is in. Each test
 * starts from Play.Returning, sends axis, press and wait commands through Run, and then reads the
 * character's transform, velocity or TPCState, or the text that show prints. Hero looks the
 * component up again on each call, so it comes from the scene that the test's own Play built.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class HeroTests
{
	private static GTAThirdPersonCharacter Hero()
	{
		return Host.Find("Hero").GetComponent<GTAThirdPersonCharacter>();
	}

	[Fact]
	public void HeroWalksFliesUpAndDownAndLands()
	{
		using (Play play = Play.Returning())
		{
			GTAThirdPersonCharacter hero = Hero();
			// Half a second lets the scene settle. Two seconds at full Vertical input then put the
			// hero between z 6 and 9, which is 3 to 4.5 units a second, with x still near 0.
			play.Run("wait 0.5", "axis Vertical 1", "wait 2");
			Vector3 walked = hero.transform.position;
			Assert.InRange(walked.z, 6f, 9f);
			Assert.InRange(walked.x, -0.1f, 0.1f);

			// Vertical is zeroed before Horizontal is set, so the sideways leg is measured on its
			// own. The last half second with no input lets the hero stop before its state is
			// shown.
			play.Run("axis Vertical 0", "axis Horizontal 1", "wait 2", "axis Horizontal 0", "wait 0.5");
			Assert.InRange(hero.transform.position.x - walked.x, 3f, 4.5f);
			Assert.Contains("[grounded]", play.Run("show Hero"));

			Assert.Contains("[taking off]", play.Run("press Jump", "release Jump", "show Hero"));
			// state Hero enter comes after take-off is seen, and only then does Up lift the hero
			// above 8 within one second.
			string shown = play.Run("state Hero enter", "axis Up 1", "wait 1", "show Hero");
			Assert.Contains("[flying]", shown);
			Assert.True(hero.transform.position.y > 8f);
			float high = hero.transform.position.y;

			play.Run("axis Up -1", "wait 1.5");
			Assert.True(hero.transform.position.y < high);

			// A second Jump while flying brings the hero down. Three seconds later TPCState is
			// null and y is within 0.05 of 0.
			shown = play.Run("axis Up 0", "press Jump", "release Jump", "wait 3", "show Hero");
			Assert.Null(hero.TPCState);
			Assert.Contains("[grounded]", shown);
			Assert.InRange(hero.transform.position.y, -0.05f, 0.05f);
		}
	}

	[Fact]
	public void WalkingStopsAtZeroInput()
	{
		using (Play play = Play.Returning())
		{
			GTAThirdPersonCharacter hero = Hero();
			play.Run("wait 0.5", "axis Vertical 1", "wait 1", "axis Vertical 0", "wait 0.1");
			Vector3 stopped = hero.transform.position;
			play.Run("wait 1");
			// The checks use exact zeros, not a tolerance: once input is 0, horizontal velocity
			// must be cleared and z must not change.
			Assert.Equal(0f, hero.velocity.x);
			Assert.Equal(0f, hero.velocity.z);
			Assert.Equal(stopped.z, hero.transform.position.z);
		}
	}

	[Fact]
	public void StaminaSetsTheDamageTakenHoweverOftenItIsApplied()
	{
		// The saved Stamina is 4, and 5 is then set in code. The hero loses 10 of the 20 damage,
		// so the later value replaces the earlier one instead of stacking on it.
		using (Play play = Play.Returning(("Player_Stamina", 4)))
		{
			play.Run("wait 0.5");
			CharacterParameters.Stamina = 5;
			CharLife life = Hero().GetComponent<CharLife>();
			life.TakeDamage(20f, Host.Find("Mage"), 0f, 0f);
			Assert.Equal(90f, life.currentHealth);
		}
	}

	[Fact]
	public void WithoutAMainCameraOrAFightingControllerTheHeroStillWalksAndTakesOff()
	{
		using (Play play = Play.Returning())
		{
			GTAThirdPersonCharacter hero = Hero();
			// With the camera untagged, Camera.main finds nothing. With the fighting controller
			// gone as well, walking and take-off must still work, and nothing printed may name the
			// user control.
			Host.Find("Main Camera").tag = "Untagged";
			Object.Destroy(hero.GetComponent<FightningController>());
			play.Run("wait 0.5", "axis Vertical 1", "wait 1", "axis Vertical 0");
			Assert.True(hero.transform.position.z > 2f);
			string shown = play.Run("press Jump", "release Jump", "show Hero");
			Assert.Contains("[taking off]", shown);
			Assert.DoesNotContain("GTAThirdPersonUserControl", shown);
		}
	}

	[Fact]
	public void StunHoldsTheHeroForItsTimeThenEnds()
	{
		using (Play play = Play.Returning())
		{
			GTAThirdPersonCharacter hero = Hero();
			play.Run("wait 0.5");
			// Half a second into the one-second stun, the hero is in StunState and has not moved
			// along z despite full input.
			hero.SetStun(true, 1f, 0f);
			play.Run("axis Vertical 1", "wait 0.5");
			Assert.IsType<StunState>(hero.TPCState);
			Assert.InRange(hero.transform.position.z, -0.01f, 0.01f);

			// At 1.1 seconds the stun is over, and the Vertical input still held moves the hero
			// past z 1.
			play.Run("wait 0.6");
			Assert.Null(hero.TPCState);
			play.Run("wait 0.5");
			Assert.True(hero.transform.position.z > 1f);
		}
	}
}
