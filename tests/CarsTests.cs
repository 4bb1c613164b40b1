using FirstExperienceController;
using StandIn;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class CarsTests
{
	/// <summary>
	/// Turns the tutorial off before the first frame, as it pauses the game.
	/// </summary>
	private static void NoTutorial()
	{
		FirstExpirienceController.Instance.tutorialSettings[0].enabled = false;
	}

	private static CharSitInCarController Seat()
	{
		return Host.Find("Hero").GetComponent<GTAThirdPersonCharacter>().SitInCarController;
	}

	/// <summary>
	/// Job 9: the hero carries the box through the gate, which plays its animation, drops it, gets
	/// into the car, drives it and gets out; meanwhile the platform has carried its crate.
	/// </summary>
	[Fact]
	public void HeroCarriesTheBoxAndDrivesTheCar()
	{
		using (Play play = new Play())
		{
			NoTutorial();
			play.Run("press PickUpObject", "wait 1", "axis Horizontal -1", "wait 0.8", "axis Horizontal 0");
			string shown = play.Run("show Box", "show Gate", "press PickUpObject", "wait 1", "show Box");
			Assert.Contains("Box at (-4, 1, 0)", shown);
			Assert.Contains("Gate at (-2, 1, 0) [animation playing]", shown);
			Assert.Contains("Box at (-4, 0.2, 0)", shown);

			shown = play.Run("press Submit", "wait 1.5", "show Car", "axis Vertical 1", "wait 1", "axis Vertical -1", "wait 0.5", "axis Vertical 0", "show Car");
			Assert.Contains("Car at (-6, 0.5, 0) [engine running]", shown);
			Assert.Contains("Seats [driver Hero]", shown);
			Assert.Contains("[visible]", shown);
			Assert.Contains("Car at (-6, 0.5, 3.5) [engine running]", shown);
			shown = play.Run("press Submit", "wait 0.5", "show Car");
			Assert.Contains("Car at (-6, 0.5, 3.5)", shown);
			Assert.DoesNotContain("[engine running]", shown);
			Assert.DoesNotContain("[driver", shown);
			// The headlights are off; the hero's shield, beside the car, stays shown.
			Assert.DoesNotContain("[visible]", shown);
			Assert.Contains("Hero at (-7.9, 0, 3.7) [grounded]", play.Run("show Hero"));

			Vector3 platform = Host.Find("Platform").transform.position;
			Assert.True(platform.x > 14f);
			Assert.Equal(platform.x, Host.Find("Crate").transform.position.x, 2);
		}
	}

	/// <summary>
	/// Walks the hero from the start to beside the car.
	/// </summary>
	private static void WalkToTheCar(Play play)
	{
		NoTutorial();
		play.Run("axis Horizontal -1", "wait 1.5", "axis Horizontal 0");
	}

	[Fact]
	public void CarMovingAtOneUnitASecondCannotBeEntered()
	{
		using (Play play = new Play())
		{
			WalkToTheCar(play);
			Host.Find("Car").GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 1.5f);
			play.Run("press Submit", "wait 1.5");
			Assert.True(Seat() == null);

			play.Run("wait 1", "press Submit", "wait 1.5");
			Assert.Equal(CharSitInCarController.CharState.sitting, Seat().CurState);
		}
	}

	[Fact]
	public void MovingWhileEnteringCancelsIt()
	{
		using (Play play = new Play())
		{
			WalkToTheCar(play);
			play.Run("press Submit", "wait 0.5");
			Assert.Equal(CharSitInCarController.CharState.enteringTheCar, Seat().CurState);
			play.Run("axis Vertical 1", "wait 0.1", "axis Vertical 0", "wait 1.5");
			Assert.True(Seat() == null);
			Assert.DoesNotContain("[engine running]", play.Run("show Car"));
		}
	}

	[Fact]
	public void ABodyWithTwoCollidersRidesThePlatform()
	{
		using (Play play = new Play())
		{
			NoTutorial();
			Inspector.Set(Host.Find("Crate").AddComponent<BoxCollider>(), ("m_Size", new Vector3(0.4f, 0.4f, 0.4f)));
			Assert.DoesNotContain("Exception", play.Run("wait 1"));
			Assert.Equal(Host.Find("Platform").transform.position.x, Host.Find("Crate").transform.position.x, 2);
		}
	}
}
