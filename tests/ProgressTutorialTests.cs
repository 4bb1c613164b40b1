/*
 * Checks the tutorial that the kill quest starts: its steps, their progress bars and the hooks
 * they set on controls. AtTheKillQuest starts with the first tutorial marked done and walks the
 * hero back for four seconds. It then waits through the cutscene, runs any given commands while
 * the briefing is up, and accepts the briefing. Step reads the running tutorial's step index, or
 * -1 when none runs. Several tests finish earlier steps by calling FinishStep on the tutorial's
 * children in order, and Step then equals the next child's index.
 */
using FirstExperienceController;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ProgressTutorialTests
{
	/// <summary>
	/// A start after the first tutorial, walked back to the story's place (its cutscene plays), with the
	/// commands given while the kill quest's briefing is up, then the briefing accepted.
	/// </summary>
	private static Play AtTheKillQuest(params string[] beforeAccept)
	{
		Play play = Play.Returning();
		// The walk lasts four seconds, and the 4.7-second wait covers the cutscene that plays at
		// the story's place.
		play.Run("axis Vertical -1", "wait 4", "axis Vertical 0", "wait 4.7");
		play.Run(beforeAccept);
		play.Run("tap StoryQuestPanel(Clone)/AcceptButton", "wait 0.2");
		return play;
	}

	private static int Step()
	{
		Tutorial tutorial = FirstExpirienceController.Instance.tutorialExecuted;
		return tutorial == null ? -1 : tutorial.currentTutorialStepIndex;
	}

	[Fact]
	public void TheLaunchedQuestStartsTheTutorialAndTheJoystickFillsItsBar()
	{
		using (Play play = AtTheKillQuest())
		{
			// Right after the briefing is accepted, step 0 asks for the joystick, its bar is empty
			// and the game is not paused.
			string shown = play.Run("show ShortTutorialUI(Clone)");
			Assert.Contains("\"Move the joystick to walk.\"", shown);
			Assert.Contains("ProgressBar [slider 0]", shown);
			Assert.False(AppInfo.Instance.Pause);

			// 3.5 seconds at full input fill the bar. 0.6 seconds more finish the step, which
			// prints its done message, and step 1 asks for a swipe.
			shown = play.Run("axis Vertical 1", "wait 3.5", "show ShortTutorialUI(Clone)/ProgressBar");
			Assert.Contains("[slider 1]", shown);
			shown = play.Run("wait 0.6", "show ShortTutorialUI(Clone)");
			Assert.Contains("T_comp_ProgressTutorial_st_0_do_1", shown);
			Assert.Contains("\"Swipe the screen to look around.\"", shown);
			Assert.Equal(1, Step());
		}
	}

	[Fact]
	public void TheSwipeHintsTrailComesBackWhenItsFingerShowsAgain()
	{
		using (Play play = AtTheKillQuest())
		{
			play.Run("axis Vertical 1", "wait 3.5", "axis Vertical 0", "wait 0.6");
			// Hiding and showing the finger again must rebuild the trail with three track points,
			// inactive ones counted.
			GameObject hint = Host.Find("ShortTutorialUI(Clone)/Fade/SwipeHint(Clone)");
			hint.transform.Find("Finger").gameObject.SetActive(false);
			hint.transform.Find("Finger").gameObject.SetActive(true);
			play.Run("wait 0.1");
			Assert.Equal(3, hint.GetComponentsInChildren<UITrackPoint>(true).Length);
		}
	}

	[Fact]
	public void AProgressStepEndsOnlyWhenItsBarIsFull()
	{
		using (Play play = AtTheKillQuest())
		{
			// A quarter of the joystick's way, then the joystick let go of: the step waits.
			play.Run("axis Vertical 1", "wait 1", "axis Vertical 0", "wait 3");
			// One second fills a quarter of the bar. Letting go keeps it there, and the step stays
			// at 0.
			Assert.Equal(0.25f, Host.Find("ShortTutorialUI(Clone)/ProgressBar").GetComponent<Slider>().value);
			Assert.Equal(0, Step());
			// Up and down fill the flying step's bar; up alone does not.
			play.Run("axis Vertical 1", "wait 3", "axis Vertical 0", "wait 0.6", "axis Mouse X 1", "wait 3.5", "axis Mouse X 0", "wait 0.6",
				"press Jump", "release Jump", "state Hero enter", "axis Up 1", "wait 2");
			// Up alone reaches step 3 but leaves its bar at 0. A tenth of a second of down then
			// finishes it.
			Assert.Equal(3, Step());
			Assert.Equal(0f, Host.Find("ShortTutorialUI(Clone)/ProgressBar").GetComponent<Slider>().value);
			play.Run("axis Up -1", "wait 0.1", "axis Up 0", "wait 0.6");
			Assert.Equal(4, Step());
		}
	}

	[Fact]
	public void TheTutorialWaitsForTheQuestAndForTheHeroOnTheGround()
	{
		// The Play is declared outside using, so the same variable can take the second start
		// below; each using disposes the one it holds.
		Play play = new Play();
		using (play)
		{
			PlayerPrefs.SetInt("TutorialNumber0", 1);
			PlayerPrefs.Save();
			play.Start();
			play.Run("wait 3");
			// Without the accepted quest, three seconds pass and no tutorial starts.
			Assert.Equal(-1, Step());
		}
		// The hero takes off during the cutscene and is flying when the quest is launched.
		using (play = AtTheKillQuest("press Jump", "release Jump", "state Hero enter", "axis Up 1", "wait 0.5", "axis Up 0"))
		{
			// Flying when the quest starts keeps the tutorial waiting. A Jump lands the hero, and
			// step 0 begins within three seconds.
			play.Run("wait 1");
			Assert.Equal(-1, Step());
			play.Run("press Jump", "release Jump", "wait 3");
			Assert.Equal(0, Step());
		}
	}

	[Fact]
	public void TheCounterButtonsTapsFillItsStepAndItsHookGoesAtTheStepsEnd()
	{
		using (Play play = AtTheKillQuest())
		{
			Tutorial tutorial = FirstExpirienceController.Instance.tutorialExecuted;
			ProcessTutorialStep step = tutorial.transform.Find("CounterButtonStep").GetComponent<ProcessTutorialStep>();
			// Transform.Find also reaches inactive children, so the button is found even while it
			// is hidden.
			Button counter = Host.Find("HUD").transform.Find("ContrAttackButton").GetComponent<Button>();
			// The steps before it, as the table leads on.
			tutorial.transform.Find("JoystickStep").GetComponent<TutorialStep>().FinishStep(TutorialStepEndingMark.straight);
			// Children 1 to 8 finish in order and bring the tutorial to step 9, the counter step.
			for (int i = 1; i < 9; i++)
			{
				tutorial.transform.GetChild(i).GetComponent<TutorialStep>().FinishStep(TutorialStepEndingMark.straight);
			}
			play.Run("wait 0.1");
			Assert.Equal(9, Step());
			// Each tap adds a quarter, so two give 0.5, and the fourth fills the step, which ends
			// 0.6 seconds later.
			counter.onClick.Invoke();
			counter.onClick.Invoke();
			Assert.Equal(0.5f, step.Progress);
			counter.onClick.Invoke();
			counter.onClick.Invoke();
			play.Run("wait 0.6");
			Assert.Equal(10, Step());

			// Were the hook left, a tap would count toward the step, resumed.
			step.ResumeStep();
			// The step is resumed after it ended. One tap leaves Progress at 1, not 1.25, so the
			// tap no longer counts toward it.
			counter.onClick.Invoke();
			Assert.Equal(1f, step.Progress);
		}
	}

	[Fact]
	public void TheSuperAttackStepEndsAtOnceWhenTheComboIsFullAsItStarts()
	{
		using (Play play = AtTheKillQuest())
		{
			Tutorial tutorial = FirstExpirienceController.Instance.tutorialExecuted;
			// The combo index is raised once for each of ten finished steps. It is full when step
			// 10 starts, and step 10 ends within 0.2 seconds.
			for (int i = 0; i < 10; i++)
			{
				tutorial.transform.GetChild(i).GetComponent<TutorialStep>().FinishStep(TutorialStepEndingMark.straight);
				FightningController.Instance.AddComboIndex();
			}
			Assert.Equal(10, Step());
			Assert.Contains("T_comp_ProgressTutorial_st_10_do_1", play.Run("wait 0.2"));
			Assert.Equal(11, Step());
		}
	}

	[Fact]
	public void TheBattleStepsEndWhenItStartsAndWhenTheLastEnemyIsDead()
	{
		using (Play play = AtTheKillQuest())
		{
			Tutorial tutorial = FirstExpirienceController.Instance.tutorialExecuted;
			for (int i = 0; i < 6; i++)
			{
				tutorial.transform.GetChild(i).GetComponent<TutorialStep>().FinishStep(TutorialStepEndingMark.straight);
			}
			play.Run("wait 1");
			Assert.Equal(6, Step());
			// Toward the thugs, who come to fight: the first becomes the chosen enemy.
			play.Run("axis Horizontal 1", "wait 3", "axis Horizontal 0", "wait 0.1");
			// Three seconds walking right bring the thugs, and one becomes CurrentEnemy. 0.6
			// seconds later two battle steps are done, taking the index from 6 to 8.
			Assert.True(FightningController.Instance.CurrentEnemy != null);
			play.Run("wait 0.6");
			Assert.Equal(8, Step());

			// Finishing children 8 to 10 directly leaves step 11, which waits for the last enemy.
			tutorial.transform.GetChild(8).GetComponent<TutorialStep>().FinishStep(TutorialStepEndingMark.straight);
			tutorial.transform.GetChild(9).GetComponent<TutorialStep>().FinishStep(TutorialStepEndingMark.straight);
			tutorial.transform.GetChild(10).GetComponent<TutorialStep>().FinishStep(TutorialStepEndingMark.straight);
			play.Run("wait 1");
			Assert.Equal(11, Step());
			GameObject hero = Host.Find("Hero");
			// Enemies are killed one at a time with a tenth of a second between, and the step
			// stays at 11 while one is left.
			while (FightningController.Instance.Enemies.Count > 1)
			{
				FightningController.Instance.Enemies[0].GetComponent<CharLife>().TakeDamage(1000f, hero, 0f, 0f);
				play.Run("wait 0.1");
			}
			play.Run("wait 1");
			Assert.Equal(11, Step());
			// The last kill ends the step, clears tutorialExecuted and saves TutorialNumber1 as 1.
			FightningController.Instance.Enemies[0].GetComponent<CharLife>().TakeDamage(1000f, hero, 0f, 0f);
			string shown = play.Run("wait 1");
			Assert.Contains("T_comp_ProgressTutorial_st_11_do_1", shown);
			Assert.True(FirstExpirienceController.Instance.tutorialExecuted == null);
			Assert.Equal(1, PlayerPrefs.GetInt("TutorialNumber1"));
		}
	}
}
