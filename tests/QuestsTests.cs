/*
 * Checks the story quest system by driving a Play session with scripted Run commands and reading
 * the text it returns, along with static state such as gold and player prefs. Most story tests
 * share one opening: Returning starts play with the first tutorial marked done, and
 * AcceptKillQuest moves the hero to the story's place and accepts the first episode's kill quest.
 * KillTargets then kills every arrow-marked NPC, which ends the kill item. SideQuest builds a
 * non-story EventQuestBase whose single item comes from an asset. The tests cover success, failure
 * by time-out and by distance, a restart of an item, saved progress and a reward tapped twice.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class QuestsTests
{
	/// <summary>
	/// A start of a player who has finished the tutorials: the first one's pause would hold the story,
	/// and the second would start with the kill quest.
	/// </summary>
	private static Play Returning()
	{
		// The pair sets TutorialNumber1 to 1 before the start; other tests pass more pairs, such
		// as StoryEpisode, in the same way.
		Play play = Play.Returning(("TutorialNumber1", 1));
		return play;
	}

	/// <summary>
	/// Walks back to the story's place, which begins the first episode, plays its cutscene, then
	/// accepts the briefing of its kill quest.
	/// </summary>
	private static string AcceptKillQuest(Play play)
	{
		// The steps must run in this order: holding the vertical axis at -1 for four seconds moves
		// the hero, and the following waits let the episode's cutscene play before the briefing
		// panel is shown and accepted. The text returned includes the shown panel, which callers
		// search for marks and lines.
		return play.Run("axis Vertical -1", "wait 4", "axis Vertical 0", "wait 3.5", "wait 1.2", "show StoryQuestPanel(Clone)",
			"tap StoryQuestPanel(Clone)/AcceptButton", "wait 1.1");
	}

	private static void KillTargets()
	{
		// Each arrow-marked NPC takes 1000 damage credited to the Hero object, and all of them are
		// hit within the same frame.
		foreach (TargetArrowNPC target in Object.FindObjectsOfType<TargetArrowNPC>())
		{
			target.GetComponent<CharLife>().TakeDamage(1000f, Host.Find("Hero"), 0f, 0f);
		}
	}

	[Fact]
	public void StoryQuestsRunFromCutsceneToVictoryAndTheNextEpisode()
	{
		using (Play play = Returning())
		{
			// Gold is read first so that the reward can be checked as a rise of 200, not as an
			// absolute value.
			int gold = AchievementsManager.CurrentGold;
			string shown = AcceptKillQuest(play);
			Assert.Contains("story_complete_episode_1_quest_1", shown);
			Assert.Contains("\"Thugs have taken the square. Beat all three before a minute is up!\"", shown);
			// Three targets must exist before any are killed, which matches the "all three" in the
			// briefing.
			Assert.Equal(3, Object.FindObjectsOfType<TargetArrowNPC>().Length);
			shown = play.Run("show HUD/QuestButton", "show JoinArrow");
			Assert.Contains("\"Clear the square\"", shown);
			// A one-minute timer read soon after acceptance shows a value in the fifties, so only
			// the "00 : 5" prefix is matched.
			Assert.Contains("Timer \"00 : 5", shown);
			Assert.Contains("[visible]", shown);
			// Opening the map and closing it again prints the quest's marker, which must be the
			// blue camera icon and not the red one.
			shown = play.Run("tap HUD/MiniMap/MapImage", "show HUD/MapWindow", "tap HUD/MapWindow/CloseButton");
			Assert.Contains("Icon [image icon_camera blue]", shown);
			Assert.DoesNotContain("icon_camera red", shown);

			KillTargets();
			// The two-second wait gives the item's once-a-second check time to see the kills
			// before the victory panel is shown and its reward collected.
			shown = play.Run("wait 2", "show StoryQuestVictoryPanel(Clone)", "tap StoryQuestVictoryPanel(Clone)/CollectButton");
			Assert.Contains("story_complete_episode_1_quest_2", shown);
			Assert.Contains("Gold \"200\"", shown);
			Assert.Equal(gold + 200, AchievementsManager.CurrentGold);
			Assert.Equal(100, PlayerPrefs.GetInt("MedalHeroes"));

			// After 3.1 more seconds the system has moved to story quest index 1, which is the
			// Episode2 quest.
			play.Run("wait 3.1");
			Assert.Equal(1, EventQuestSystem.Instance.CurrentStoryQuest);
			Assert.Equal("Episode2", EventQuestSystem.Instance.CurrentBaseEventQuest.name);
		}
	}

	[Fact]
	public void EnemiesKilledTogetherEndTheKillItemAtTheNextCheck()
	{
		using (Play play = Returning())
		{
			AcceptKillQuest(play);
			KillTargets();
			// The item's once-a-second check last ran now.
			Inspector.Set(EventQuestSystem.Instance.CurrentBaseEventQuest.CurrentQuestItem, ("_tStamp", Time.time));
			// Because the stamp was just set to now, the next check is due about a second later. A
			// 1.5-second wait therefore allows exactly one check, and that check must see all
			// three deaths and start the next sub-quest.
			Assert.Contains("story_complete_episode_1_quest_2", play.Run("wait 1.5"));
		}
	}

	/// <summary>
	/// A quest outside the story, at the place given, whose one item is an objective with no time
	/// limit.
	/// </summary>
	private static EventQuestBase SideQuest(Vector3 place)
	{
		// The item object is built as an asset, and the test later finds its copy as Chore(Clone),
		// so starting the quest instantiates it. The adapter's _baseQuestForAdapter field is wired
		// to a BaseQuest on the same object.
		EQI_BaseQuestAdapter chore = Engine.BuildAsset(() =>
		{
			GameObject item = new GameObject("Chore");
			return Inspector.Set(item.AddComponent<EQI_BaseQuestAdapter>(), ("_baseQuestForAdapter", item.AddComponent<BaseQuest>()));
		});
		GameObject side = new GameObject("SideQuest");
		side.transform.position = place;
		EventQuestBase quest = side.AddComponent<EventQuestBase>();
		quest.EventQuestItemList = new EventQuestItem[] { chore };
		return quest;
	}

	[Fact]
	public void AQuestOutsideTheStoryStartsItsItemAndItsEndGrantsTheReward()
	{
		using (Play play = Returning())
		{
			EventQuestBase quest = SideQuest(Vector3.zero);
			// A nullable flag tells "OnEndQuest never fired" apart from an end with a false
			// result.
			bool? ended = null;
			quest.OnEndQuest += result => ended = result;
			int gold = AchievementsManager.CurrentGold;
			play.Run("wait 0.1");
			GameObject chore = Host.Find("Chore(Clone)");
			Assert.NotNull(chore);

			// Completing the clone's BaseQuest with true ends the only item, so the quest ends
			// true, grants 100 gold and removes its own object.
			chore.GetComponent<BaseQuest>().Completed(true);
			play.Run("wait 0.1");
			Assert.True(ended);
			Assert.Equal(gold + 100, AchievementsManager.CurrentGold);
			Assert.Null(Host.Find("SideQuest"));
		}
	}

	[Fact]
	public void AQuestOutsideTheStoryFailsOnceWithTheHeroTooFarAway()
	{
		using (Play play = Returning())
		{
			// A moment into the game, which fails the quest in a frame of two physics steps.
			play.Run("wait 0.5");
			// The quest is placed 300 units away along z, far from the hero. OnEndItem is counted
			// so that a failure repeated in a later physics step shows up as more than one end.
			EventQuestBase quest = SideQuest(new Vector3(0f, 0f, 300f));
			int ends = 0;
			quest.OnEndItem += () => ends++;
			string printed = play.Run("wait 1");
			Assert.DoesNotContain("Exception", printed);
			Assert.Equal(1, ends);
		}
	}

	[Fact]
	public void ADestroyedPropIsNotCalledWhenItsEpisodeStartsAnItem()
	{
		using (Play play = Play.Returning(("TutorialNumber1", 1), ("StoryEpisode", 1)))
		{
			play.Run("wait 0.5");
			// The props are destroyed before the briefing is accepted, so starting the item must
			// not touch them, and no Hostage(Clone) renderer may appear.
			Object.Destroy(Host.Find("Episode2Props"));
			play.Run("wait 1", "tap StoryQuestPanel(Clone)/AcceptButton", "wait 0.1");
			Assert.DoesNotContain(Object.FindObjectsOfType<MeshRenderer>(), r => r.name == "Hostage(Clone)");
		}
	}

	[Fact]
	public void SuccessMovesToTheNextItemAndFailureEndsTheChain()
	{
		using (Play play = Returning())
		{
			AcceptKillQuest(play);
			EventQuestBase episode = EventQuestSystem.Instance.CurrentBaseEventQuest;
			Assert.Equal(1, episode.CurrentQuestItemNumber);

			// Ending the item with false stops the chain: the item number stays at 1 and does not
			// advance, and the item's object is removed.
			episode.CureItemEnd(false);
			play.Run("wait 2");
			// Unity's overloaded == reports a destroyed object as null, so this checks that the
			// item was destroyed; Assert.True is used because Assert.Null would not see it.
			Assert.True(episode.CurrentQuestItem == null);
			Assert.Equal(1, episode.CurrentQuestItemNumber);
			Assert.Null(Host.Find("KillThugsItem(Clone)"));
		}
	}

	[Fact]
	public void TimeOutFailsAndTheRestartRebuildsTheSameItem()
	{
		using (Play play = Returning())
		{
			bool? ended = null;
			AcceptKillQuest(play);
			// The handler is added after acceptance, so it only sees the end of this item.
			EventQuestSystem.Instance.OnCureQuestEnd += result => ended = result;
			EventQuestItem item = EventQuestSystem.Instance.CurrentBaseEventQuest.CurrentQuestItem;
			// The last seconds of the minute.
			item.GetComponent<BaseQuest>().time = 2f;

			// Two seconds run out the timer, then 1.2 more seconds bring the failure mark and a
			// new briefing for the same sub-quest 2.
			string shown = play.Run("wait 2", "wait 1.2", "show StoryQuestPanel(Clone)");
			Assert.False(ended);
			Assert.Contains("story_failed_episode_1_quest_2", shown);
			Assert.Contains("story_start_episode_1_quest_2", shown);
			Assert.True(item == null);

			play.Run("tap StoryQuestPanel(Clone)/AcceptButton", "wait 1.1");
			EventQuestBase episode = EventQuestSystem.Instance.CurrentBaseEventQuest;
			Assert.Equal(1, episode.CurrentQuestItemNumber);
			Assert.Equal("KillThugsItem(Clone)", episode.CurrentQuestItem.name);
			// The rebuilt item starts a fresh minute; after the 1.1-second wait its time is
			// between 58 and 60 seconds.
			Assert.InRange(episode.CurrentQuestItem.GetComponent<BaseQuest>().time, 58f, 60f);
		}
	}

	[Fact]
	public void SavedEpisodeAndSubQuestSurviveANewStartAndTheRewardIsGrantedOnce()
	{
		using (Play play = Returning())
		{
			AcceptKillQuest(play);
			// Quitting and starting again reloads the saved progress: episode index 0 and
			// sub-quest 1 show that accepting the kill quest was saved.
			play.Run("quit");
			play.Start();
			Assert.Equal(0, EventQuestSystemProgress.GetCurrentEpisode());
			Assert.Equal(1, EventQuestSystemProgress.GetCurrentSubQuest());

			AcceptKillQuest(play);
			KillTargets();
			play.Run("wait 2");
			// Two touches on the collect button within one frame.
			Button collect = Host.Find("StoryQuestVictoryPanel(Clone)/CollectButton").GetComponent<Button>();
			collect.onClick.Invoke();
			collect.onClick.Invoke();
			play.Run("wait 3.1", "quit");
			Assert.Equal(200, AchievementsManager.CurrentGold);

			play.Start();
			play.Run("wait 0.1");
			// The new start resumes at saved episode index 1 with Episode2 and its hostage prop
			// loaded, and the gold stays at 200.
			Assert.Equal(1, EventQuestSystemProgress.GetCurrentEpisode());
			Assert.Equal("Episode2", EventQuestSystem.Instance.CurrentBaseEventQuest.name);
			Assert.NotNull(Host.Find("Episode2Props/Hostage(Clone)"));
			Assert.Equal(200, AchievementsManager.CurrentGold);
		}
	}
}
