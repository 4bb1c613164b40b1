/*
 * Drives the bomb mini-game through a scripted Play session and checks each way it can end.
 * AtTheBomb starts past the briefing. Kneel walks the hero into the trigger and opens the game.
 * Playback watches the lamps frame by frame to recover the sequence, and Press taps one button.
 * The tests check four outcomes: repeating three growing sequences completes the quest, a wrong
 * press costs time and restarts at two steps, damage closes the game and stands the hero up, and a
 * timer that runs out fails the quest.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class BombTests
{
	/// <summary>
	/// Every path into the mini-game starts with this clone name, and Host.Find returning null for
	/// it is how the tests check that the game has closed.
	/// </summary>
	private const string Game = "CanvasSimonGame(Clone)";

	/// <summary>
	/// A start after the tutorial with the story at its third episode, the bomb, whose briefing is
	/// accepted.
	/// </summary>
	private static Play AtTheBomb()
	{
		Play play = Play.Returning(("StoryEpisode", 2));
		// The 2-second wait lets the briefing panel appear before its Accept button is tapped; the
		// 0.1 s after it lets the acceptance take effect before the caller goes on.
		play.Run("wait 2", "tap StoryQuestPanel(Clone)/AcceptButton", "wait 0.1");
		return play;
	}

	/// <summary>
	/// Walks back into the bomb's trigger, ends the kneel animation and starts the mini-game.
	/// </summary>
	private static string Kneel(Play play)
	{
		// Walking backwards (Vertical -1) for 1.5 s carries the hero into the trigger; the axis
		// goes back to 0 before "show", so the returned text shows him already kneeling.
		string shown = play.Run("axis Vertical -1", "wait 1.5", "axis Vertical 0", "show Hero");
		// OnEndSitDownKnee is sent by hand as the kneel animation's end, and only after it is the
		// tutorial panel's StartButton tapped.
		play.Run("send Hero OnEndSitDownKnee", "tap " + Game + "/TutorialPanel/StartButton");
		return shown;
	}

	/// <summary>
	/// Runs the lamps' playback frame by frame and returns the buttons in the order they blinked.
	/// </summary>
	private static List<string> Playback(Play play)
	{
		Transform buttons = Host.Find(Game + "/Buttons").transform;
		List<string> sequence = new List<string>();
		// locked becomes true once the Lock overlay has been seen, and lamps are only recorded
		// from then on.
		bool locked = false;
		string blinking = null;
		// At most 900 frames of 0.03 s, about 27 s, so a playback that never ends cannot hang the
		// test.
		for (int frame = 0; frame < 900; frame++)
		{
			play.Run("wait 0.03");
			bool lockShown = Host.Find(Game + "/Lock") != null;
			// The Lock overlay disappearing after it was seen marks the end of playback.
			if (locked && !lockShown)
			{
				break;
			}
			locked |= lockShown;
			string now = null;
			foreach (Transform button in buttons)
			{
				// A button counts as lit while its SelectImage is enabled; if two were lit at
				// once, the later one in transform order wins.
				if (button.GetComponent<SelectImage>().enabled)
				{
					now = button.name;
				}
			}
			// A step is added only when the lit button changes. Red lit for several frames counts
			// once, but Red, then nothing, then Red again counts twice, since blinking is null in
			// between.
			if (locked && now != null && now != blinking)
			{
				sequence.Add(now);
			}
			blinking = now;
		}
		play.Run("wait 0.6");
		return sequence;
	}

	private static string Press(Play play, string button)
	{
		// Returns only this press's output; the caller keeps just the last one.
		return play.Run("tap " + Game + "/Buttons/" + button, "wait 0.6");
	}

	[Fact]
	public void RepeatingTheSequencesDefusesTheBombStandsTheHeroUpAndCompletesTheQuest()
	{
		using (Play play = AtTheBomb())
		{
			Assert.Contains("[kneeling]", Kneel(play));
			List<string> previous = new List<string>();
			string printed = string.Empty;
			// Round r must play 2 + r steps (2, 3, then 4), each starting with the whole previous
			// sequence; in round 0 previous is empty, so GetRange(0, 0) is empty too.
			for (int round = 0; round < 3; round++)
			{
				List<string> sequence = Playback(play);
				Assert.Equal(2 + round, sequence.Count);
				Assert.Equal(previous, sequence.GetRange(0, previous.Count));
				foreach (string button in sequence)
				{
					printed = Press(play, button);
				}
				previous = sequence;
			}
			// OnEndStendingUp is sent by hand as the stand-up animation's end, before control and
			// the quest result are checked.
			printed += play.Run("wait 1", "send Hero OnEndStendingUp", "show Hero");
			Assert.Null(Host.Find(Game));
			Assert.DoesNotContain("[kneeling]", printed);
			Assert.True(Host.Find("Hero").GetComponent<GTAThirdPersonUserControl>().enabled);
			Assert.Contains("story_complete_episode_3_quest_1", printed);
			Assert.NotNull(Host.Find("StoryQuestVictoryPanel(Clone)"));
		}
	}

	[Fact]
	public void AWrongPressCostsTheBombAndTheQuestTimeAndStartsANewSequence()
	{
		using (Play play = AtTheBomb())
		{
			Kneel(play);
			List<string> sequence = Playback(play);
			BaseQuest quest = Object.FindObjectOfType<BaseQuest>();
			float before = quest.time;
			// Picks a button sure to differ from the first step: Green when the first is Red,
			// otherwise Red.
			string wrong = sequence[0] == "RedButton" ? "GreenButton" : "RedButton";
			Press(play, wrong);
			play.Run("wait 1.5");
			// The loss must lie between 20 and 23 seconds; the upper bound leaves room for the 0.6
			// s and 1.5 s waits that pass in between.
			Assert.InRange(before - quest.time, 20f, 23f);
			Assert.Equal(quest.time, TimerSeconds(), 1f);
			// After the mistake the sequence starts over at two steps.
			Assert.Equal(2, Playback(play).Count);
		}
	}

	private static float TimerSeconds()
	{
		// Reads a "minutes:seconds" label, for example "1:05" gives 1 * 60 + 5 = 65; int.Parse
		// throws if either part is not a whole number.
		string[] time = Host.Find(Game + "/Timer/Time").GetComponent<UnityEngine.UI.Text>().text.Split(':');
		return int.Parse(time[0]) * 60 + int.Parse(time[1]);
	}

	[Fact]
	public void DamageToTheHeroAbortsTheGameAndStandsHimUp()
	{
		using (Play play = AtTheBomb())
		{
			Kneel(play);
			// The damage arrives after playback, while the mini-game is open.
			Playback(play);
			// A thug's hit.
			Host.Find("Hero").GetComponent<CharLife>().TakeDamage(5f, Host.Find("Thug(Clone)"), 0f, 0f);
			string printed = play.Run("wait 0.1", "send Hero OnEndStendingUp", "show Hero");
			Assert.Null(Host.Find(Game));
			Assert.DoesNotContain("[kneeling]", printed);
			Assert.True(Host.Find("Hero").GetComponent<GTAThirdPersonUserControl>().enabled);
			// The bomb object is still there, since it was never defused.
			Assert.NotNull(Host.Find("BombQuest(Clone)/Bomb"));
		}
	}

	[Fact]
	public void DamageWhileKneelingDownOpensNoGameAndStandsTheHeroUp()
	{
		using (Play play = AtTheBomb())
		{
			// Walks into the trigger but sends no OnEndSitDownKnee, so the damage lands mid-kneel.
			play.Run("axis Vertical -1", "wait 1.5", "axis Vertical 0");
			Host.Find("Hero").GetComponent<CharLife>().TakeDamage(5f, Host.Find("Thug(Clone)"), 0f, 0f);
			// The kneel's end arrives only after the damage, and the game must still not open.
			string printed = play.Run("send Hero OnEndSitDownKnee", "wait 0.1", "send Hero OnEndStendingUp", "show Hero");
			Assert.Null(Host.Find(Game));
			// timeScale back at 1 shows the game was not left paused.
			Assert.Equal(1f, Time.timeScale);
			Assert.DoesNotContain("[kneeling]", printed);
		}
	}

	[Fact]
	public void ATimerThatRunsOutFailsTheQuestAndStandsTheHeroUp()
	{
		using (Play play = AtTheBomb())
		{
			// Five seconds left on the quest, which the bomb's timer takes over.
			Object.FindObjectOfType<BaseQuest>().time = 5f;
			Kneel(play);
			// Waiting 6 s outlasts the 5 s set on the quest.
			string printed = play.Run("wait 6", "show Hero");
			Assert.Null(Host.Find(Game));
			Assert.DoesNotContain("[kneeling]", printed);
			Assert.Contains("story_failed_episode_3_quest_1", printed);
			Assert.True(Host.Find("Hero").GetComponent<GTAThirdPersonUserControl>().enabled);
		}
	}
}
