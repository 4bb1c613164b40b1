/*
 * Drives whole starts of the game through Play and Host, steering the hero with text commands and
 * reading panels back with show, Find and the pause flag. The tests cover the damage alert, shown
 * only when the hero is hurt while flying and only once across starts, and the recovery panel that
 * follows a won quest but not a failed one. Each panel is closed by tapping its button, after
 * which the pause must be lifted.
 */
using UnityEngine;
using Xunit;

public class AlertsTests
{
	/// <summary>
	/// Replay is looked up by name alone and Recovery under HUD. The "(Clone)" suffix is what Unity
	/// adds to an instantiated prefab.
	/// </summary>
	private const string Replay = "ReplayTutorialStepPanel(Clone)";
	private const string Recovery = "HUD/RecoveryPanel(Clone)";

	/// <summary>
	/// A start after the tutorials: the first one's pause would hold the game, and the second would
	/// start with the kill quest.
	/// </summary>
	private static Play Returning()
	{
		Play play = Play.Returning(("TutorialNumber1", 1));
		play.Run("wait 0.5");
		return play;
	}

	private static CharLife HeroLife()
	{
		return Host.Find("Hero").GetComponent<CharLife>();
	}

	private static void TakeOff(Play play)
	{
		// The jump is pressed and released within one run, then the hero's state is set with enter
		// and 0.3 s pass. The tests treat the hero as flying after this.
		play.Run("press Jump", "release Jump", "state Hero enter", "wait 0.3");
	}

	/// <summary>
	/// The walk back to the story's place, the first episode's cutscene, then its kill quest accepted.
	/// </summary>
	private static void AcceptKillQuest(Play play)
	{
		play.Run("axis Vertical -1", "wait 4", "axis Vertical 0", "wait 3", "wait 1.2", "tap StoryQuestPanel(Clone)/AcceptButton", "wait 1.1");
	}

	[Fact]
	public void AnEnemyHurtsTheFlyingHeroOnceAndASuccessfulQuestShowsTheRecoveryPanel()
	{
		using (Play play = Returning())
		{
			AcceptKillQuest(play);
			CharLife hero = HeroLife();
			Host.Find("Lookout(Clone)").GetComponent<CharLife>().TakeDamage(1f, hero.gameObject, 0f, 0f);
			TakeOff(play);
			// Checks in 0.03 s steps, up to 300 times (9 s of game time), until an enemy's attack
			// lowers the hero's health below its maximum.
			for (int i = 0; i < 300 && hero.currentHealth == hero.MaxHealth; i++)
			{
				play.Run("wait 0.03");
			}
			string shown = play.Run("wait 0.1", "show " + Replay);
			Assert.Contains("HeadText \"Careful in the air!\"", shown);
			Assert.Contains("OkButton [image] [button]", shown);
			Assert.True(AppInfo.Instance.Pause);
			play.Run("tap " + Replay + "/OkButton", "wait 0.1");
			Assert.Null(Host.Find(Replay));
			Assert.False(AppInfo.Instance.Pause);

			// The 1000 damage kills every quest target at once, which wins the kill quest and
			// leads on to the victory and recovery panels.
			foreach (TargetArrowNPC target in Object.FindObjectsOfType<TargetArrowNPC>())
			{
				target.GetComponent<CharLife>().TakeDamage(1000f, hero.gameObject, 0f, 0f);
			}
			shown = play.Run("wait 2", "tap StoryQuestVictoryPanel(Clone)/CollectButton", "wait 3.5", "show " + Recovery);
			Assert.True(shown.Contains("Title \"Quest complete!\""), shown);
			Assert.True(AppInfo.Instance.Pause);
			play.Run("tap " + Recovery + "/CloseButton", "wait 0.1");
			Assert.Null(Host.Find(Recovery));
			Assert.False(AppInfo.Instance.Pause);
		}
	}

	[Fact]
	public void TheDamageAlertShowsOnlyForTheFlyingHeroAndOnlyOnceAcrossStarts()
	{
		using (Play play = Returning())
		{
			GameObject enemy = Host.Find("Lookout(Clone)");
			// This hit lands before takeoff, so no alert may appear.
			HeroLife().TakeDamage(5f, enemy, 0f, 0f);
			Assert.Null(Host.Find(Replay));

			TakeOff(play);
			HeroLife().TakeDamage(5f, enemy, 0f, 0f);
			play.Run("tap " + Replay + "/OkButton", "wait 0.1");
			// The alert was already shown and dismissed in flight, so this second flying hit must
			// not bring it back.
			HeroLife().TakeDamage(5f, enemy, 0f, 0f);
			Assert.Null(Host.Find(Replay));

			// A fresh start after quit still shows no alert, so the once-only record outlives a
			// start.
			play.Run("quit");
			play.Start();
			play.Run("wait 0.5");
			TakeOff(play);
			HeroLife().TakeDamage(5f, Host.Find("Lookout(Clone)"), 0f, 0f);
			play.Run("wait 0.1");
			Assert.Null(Host.Find(Replay));
		}
	}

	[Fact]
	public void AFailedQuestShowsNoRecoveryPanel()
	{
		using (Play play = Returning())
		{
			AcceptKillQuest(play);
			bool? ended = null;
			EventQuestSystem.Instance.OnCureQuestEnd += result => ended = result;
			// With no kills for 61 s of game time, the quest must end with OnCureQuestEnd raised
			// with false.
			play.Run("wait 61");
			Assert.False(ended);
			Assert.Null(Host.Find(Recovery));
		}
	}

	[Fact]
	public void TheDamageAlertShowsAfterItsSubscriberIsDisabledAndEnabledAgain()
	{
		using (Play play = Returning())
		{
			DamageTakenAllertSubscriber alert = Host.Find("HUD").GetComponent<DamageTakenAllertSubscriber>();
			// The subscriber is off for 0.1 s, then on again before the hit; the alert must still
			// appear.
			alert.enabled = false;
			play.Run("wait 0.1");
			alert.enabled = true;
			TakeOff(play);
			HeroLife().TakeDamage(5f, Host.Find("Lookout(Clone)"), 0f, 0f);
			play.Run("wait 0.1");
			Assert.NotNull(Host.Find(Replay));
		}
	}
}
