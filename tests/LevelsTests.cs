/*
 * Checks the level flow: choosing a level in the HUD, the stages it spawns, scoring for kills, the
 * way on to the next stage, saved progress, the continue and end-game windows, and the end-game
 * switch. Each test starts from Play.Returning and mixes host commands with direct calls. The
 * helpers find the hero by its Player tag, list the living enemies within 6 units of a stage, kill
 * with a hit credited to the hero, and compute where a stage stands. Waits between steps give the
 * scene frames to react before each check.
 */
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelsTests
{
	private static GameObject Hero()
	{
		return GameObject.FindGameObjectWithTag("Player");
	}

	/// <summary>
	/// The living enemies near the stage at the position.
	/// </summary>
	private static List<CharLife> Enemies(Vector3 stage)
	{
		// An enemy counts only while its health is above 0 and it stands within 6 units, so dead
		// enemies drop out, and so do those of a neighbouring stage 15 units away.
		return Object.FindObjectsOfType<CharLife>()
			.Where(life => !life.CompareTag("Player") && life.currentHealth > 0f && Vector3.Distance(life.transform.position, stage) < 6f)
			.ToList();
	}

	/// <summary>
	/// An enemy of the street, to hurt the hero.
	/// </summary>
	private static GameObject Enemy()
	{
		// First throws if no AICharacter has the Enemy fraction, so the tests that call this need
		// one in the street.
		return Object.FindObjectsOfType<AICharacter>().First(npc => npc.GetComponent<UnityStandardAssets.Characters.ThirdPerson.GTAThirdPersonCharacter>().characterFraction == CharacterFraction.Enemy).gameObject;
	}

	private static void Kill(CharLife enemy)
	{
		// The damage is ten times the maximum health and is credited to the hero, which is what
		// makes the kill score.
		enemy.TakeDamage(enemy.MaxHealth * 10f, Hero(), 0f, 0f);
	}

	private static Vector3 StagePosition(int level, int stage)
	{
		// Stages are 15 apart along z, two to a level. Level 0 stage 0 is at (-40, 0, 40), its
		// stage 1 is at z 55, and level 1 stage 0 is at z 70.
		return new Vector3(-40f, 0f, 40f + 15f * (2 * level + stage));
	}

	[Fact]
	public void SelectedLevelSpawnsItsStageAndKillsScoreAndOpenTheWay()
	{
		using (Play play = Play.Returning())
		{
			// Tapping Level1 closes the level window, spawns Stage1 and places the hero within
			// half a unit of it. The stage's two enemies then score 20 in all, 10 each.
			play.Run("wait 0.5", "tap HUD/LevelsButton", "tap Menu/WindowSelectLevel/Buttons/Level1", "wait 1");
			Assert.Null(Host.Find("Menu/WindowSelectLevel"));
			Assert.NotNull(Host.Find("Levels/Level1/Stage1"));
			Assert.True(Vector3.Distance(Hero().transform.position, StagePosition(0, 0)) < 0.5f);
			List<CharLife> enemies = Enemies(StagePosition(0, 0));
			Assert.Equal(2, enemies.Count);

			enemies.ForEach(Kill);
			Assert.Contains("Score: 20", play.Run("wait 0.5", "show HUD/Score"));
			Assert.NotNull(Host.Find("Levels/Level1/Stage1/PointNextStage"));
			Assert.NotNull(Host.Find("CanvasArrow(Clone)/Arrow"));

			// Moving 8 units along z from the stage reaches the next-stage point. Stage1 is then
			// removed, Stage2 appears and the arrow canvas goes.
			Hero().transform.position = StagePosition(0, 0) + new Vector3(0f, 0f, 8f);
			play.Run("wait 0.5");
			Assert.Null(Host.Find("Levels/Level1/Stage1"));
			Assert.NotNull(Host.Find("Levels/Level1/Stage2"));
			Assert.Null(Host.Find("CanvasArrow(Clone)"));
		}
	}

	[Fact]
	public void StageEndsOnlyWhenAllItsEnemiesAreDead()
	{
		using (Play play = Play.Returning())
		{
			play.Run("wait 0.5", "tap HUD/LevelsButton", "tap Menu/WindowSelectLevel/Buttons/Level1", "wait 1");
			List<CharLife> enemies = Enemies(StagePosition(0, 0));
			// With one of the two enemies dead, the next-stage point must still be absent.
			Kill(enemies[0]);
			play.Run("wait 0.5");
			Assert.Null(Host.Find("Levels/Level1/Stage1/PointNextStage"));
			Kill(enemies[1]);
			play.Run("wait 0.5");
			Assert.NotNull(Host.Find("Levels/Level1/Stage1/PointNextStage"));
		}
	}

	[Fact]
	public void FinishedLevelIsSavedAndOfferedOnANewStart()
	{
		using (Play play = Play.Returning())
		{
			play.Run("wait 0.5", "tap HUD/LevelsButton");
			// Level2 stays locked until level 0's two stages are cleared. After that the end
			// window reports it open. play.Start then restarts on the same prefs file, where the
			// button is interactable, so the unlock was saved.
			Assert.False(Host.Find("Menu/WindowSelectLevel/Buttons/Level2").GetComponent<Button>().interactable);
			play.Run("tap Menu/WindowSelectLevel/Buttons/Level1", "wait 1");
			for (int stage = 0; stage < 2; stage++)
			{
				Enemies(StagePosition(0, stage)).ForEach(Kill);
				Hero().transform.position = StagePosition(0, stage) + new Vector3(0f, 0f, 8f);
				play.Run("wait 0.5");
			}
			Assert.Contains("Level 2 is open", play.Run("show HUD/WindowEndLevel"));
			Assert.NotNull(Host.Find("Levels/Level2/Stage1"));

			play.Start();
			play.Run("wait 0.5", "tap HUD/LevelsButton");
			Assert.True(Host.Find("Menu/WindowSelectLevel/Buttons/Level2").GetComponent<Button>().interactable);
		}
	}

	[Fact]
	public void AKillByTheBarrelsExplosionScoresNothingAndTheDeathGoesOn()
	{
		using (Play play = Play.Returning())
		{
			play.Run("wait 0.5");
			Hero().transform.position = new Vector3(3.2f, 0f, 0f);
			// The thug and the hero are both left at 5 health, and the barrel is set off through
			// Start. The blast removes the thug and brings up the continue window, and the score
			// stays 0 because the hero did not make the kill.
			play.Run("send Thug(Clone) set_currentHealth 5", "send Hero set_currentHealth 5", "send ExplosiveBarrel Start", "wait 0.5");
			Assert.Null(Host.Find("Thug(Clone)"));
			Assert.NotNull(Host.Find("Menu/WindowContinues"));
			Assert.Contains("Score: 0", play.Run("show HUD/Score"));
		}
	}

	[Fact]
	public void ContinueRevivesWithFullHealthAndOneFewerContinue()
	{
		using (Play play = Play.Returning())
		{
			play.Run("wait 0.5");
			CharLife hero = Hero().GetComponent<CharLife>();
			// After the video button, Continues is 2 and health is still 0. The play button then
			// restores full health, takes one more continue and sets the time scale back to 1.
			hero.TakeDamage(hero.MaxHealth, Enemy(), 0f, 0f);
			play.Run("wait 0.1", "tap Menu/WindowContinues/VideoButton");
			Assert.Equal(2, hero.Continues);
			Assert.Equal(0f, hero.currentHealth);

			play.Run("tap Menu/WindowContinues/PlayButton", "wait 0.1");
			Assert.Null(Host.Find("Menu/WindowContinues"));
			Assert.Equal(hero.MaxHealth, hero.currentHealth);
			Assert.Equal(1, hero.Continues);
			Assert.Equal(1f, Time.timeScale);
		}
	}

	[Fact]
	public void EndGameShowsItsPointSavedWhenAskedAndSwitchesTheTrafficOn()
	{
		using (Play play = Play.Returning())
		{
			play.Run("wait 0.1");
			// SetActivateEndGame acts at once, without a wait. After quit and a new start, the
			// end-game point and the traffic come back, so the choice was saved.
			EndGameController.SetActivateEndGame(false);
			Assert.Null(Host.Find("EndGamePoint"));
			Assert.Null(Host.Find("Traffic"));

			EndGameController.SetActivateEndGame(true);
			EndGameController.SetActivateTraffic();
			Assert.NotNull(Host.Find("EndGamePoint"));
			Assert.NotNull(Host.Find("Traffic"));

			play.Run("quit");
			play.Start();
			play.Run("wait 0.1");
			Assert.NotNull(Host.Find("EndGamePoint"));
			Assert.NotNull(Host.Find("Traffic"));
		}
	}

	[Fact]
	public void DeathWithNoContinueLeftEndsTheGame()
	{
		using (Play play = Play.Returning())
		{
			play.Run("wait 0.5");
			CharLife hero = Hero().GetComponent<CharLife>();
			// With no continues left, death skips the continue window, opens the end-game window
			// and sets the time scale to 0.
			hero.Continues = 0;
			hero.TakeDamage(hero.MaxHealth, Enemy(), 0f, 0f);
			play.Run("wait 0.1");
			Assert.Null(Host.Find("Menu/WindowContinues"));
			Assert.NotNull(Host.Find("Menu/WindowEndGame"));
			Assert.Equal(0f, Time.timeScale);
		}
	}

	[Fact]
	public void AStageLeftBeforeItAddedItsPrefabsAddsThemWhenEnteredAgain()
	{
		using (Play play = Play.Returning())
		{
			// The first stage under Levels, inactive ones included, gets one prefab. Sending
			// NextStage right after entry leaves before it is added, and entering again with a
			// 3.5-second wait must add the Prop clone.
			ManagerGameProgress.Stage stage = Host.Find("Levels").GetComponentsInChildren<ManagerGameProgress.Stage>(true)[0];
			Inspector.Set(stage, ("prefabs", new[] { Engine.BuildAsset(() => new GameObject("Prop")) }));
			play.Run("wait 0.5", "tap HUD/LevelsButton", "tap Menu/WindowSelectLevel/Buttons/Level1", "wait 1", "send Levels NextStage");
			play.Run("tap HUD/LevelsButton", "tap Menu/WindowSelectLevel/Buttons/Level1", "wait 3.5");
			Assert.NotNull(Host.Find("Levels/Level1/Stage1/Prop(Clone)"));
		}
	}

	[Fact]
	public void NpcDeathsScoreAgainAfterTheProgressIsReenabledBeforeANewEventHub()
	{
		using (Play play = Play.Returning())
		{
			play.Run("wait 0.1");
			ManagerGameProgress.ManagerGameProgress progress = Host.Find("Levels").GetComponent<ManagerGameProgress.ManagerGameProgress>();
			// The progress manager is disabled while the NPC hub is destroyed and enabled again
			// before a new hub exists. The later kill still scores 10, so the manager attaches to
			// the new hub.
			progress.enabled = false;
			Object.Destroy(Host.Find("NPCEventMaster"));
			play.Run("wait 0.1");
			progress.enabled = true;
			new GameObject("NPCEventMaster").AddComponent<NPCEventMaster>();
			play.Run("wait 0.1");
			Kill(Enemy().GetComponent<CharLife>());
			Assert.Contains("Score: 10", play.Run("wait 0.1", "show HUD/Score"));
		}
	}

	[Fact]
	public void AnEndOfLevelWindowEnabledAfterTheEventHubOpensNotOnceDisabled()
	{
		// With StoryEpisode saved as 99, a Boss clone is present after NextStage. The extra window
		// wraps an inactive panel, is enabled for half a second and is then disabled before the
		// boss dies, and its panel must stay inactive.
		using (Play play = Play.Returning(("StoryEpisode", 99)))
		{
			play.Run("wait 0.5", "tap HUD/LevelsButton", "tap Menu/WindowSelectLevel/Buttons/Level1", "wait 0.5", "send Levels NextStage");
			GameObject panel = new GameObject("Panel");
			panel.SetActive(false);
			WindowEndLevel window = Inspector.Set(new GameObject("WindowEndLevel").AddComponent<WindowEndLevel>(), ("_goWindow", panel));
			play.Run("wait 0.5");
			window.enabled = false;
			Kill(Host.Find("Boss(Clone)").GetComponent<CharLife>());
			play.Run("wait 3.5");
			Assert.False(panel.activeSelf);
		}
	}

	[Fact]
	public void ASecondEndGameControllerSpawnsNoNpc()
	{
		// end_game_plus is saved as 1. A second controller made afterwards with a spawn point must
		// add no CharLife.
		using (Play play = Play.Returning(("end_game_plus", 1)))
		{
			play.Run("wait 0.1");
			int npcs = Object.FindObjectsOfType<CharLife>().Length;
			new GameObject("EndGameController").AddComponent<EndGameController>().spawnPoint = Host.Find("Thugs/ThugPoint").GetComponent<SpawnPointNPCAsset>();
			play.Run("wait 0.1");
			Assert.Equal(npcs, Object.FindObjectsOfType<CharLife>().Length);
		}
	}
}
