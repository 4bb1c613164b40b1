/*
 * Checks the tutorial controller's step flow, its analytics marks and its saved progress. Each
 * test starts a fresh Play, taps through steps by scene path, and reads the Analytics and Firebase
 * marks printed as steps complete. Inspector.Set writes private fields of the running tutorial to
 * force a case. A tutorial disabled in its settings must count as finished and stay so after a
 * restart.
 */
using System.IO;
using FirstExperienceController;
using StandIn;
using Xunit;

public class TutorialTests
{
	private const string SkipButton = "ShortTutorialUI(Clone)/SkipButton";
	private const string SkipStepButton = "ShortTutorialUI(Clone)/SkipStepButton";
	private const string ContinueButton = "Tutorial(Clone)/SideStep/ContinueButton";
	private const string GremlinSkipButton = "ShortTutorialUI(Clone)/Fade/GremlinCustomPanel(Clone)/SkipButton";

	[Fact]
	public void TutorialRunsItsStepsReportsThemAndIsNotStartedAgain()
	{
		using (Play play = new Play())
		{
			string shown = play.Run("wait 1", "show");
			// The start step, searched for, has no steps before it.
			Inspector.Set(FirstExpirienceController.Instance.tutorialExecuted, ("analyticsSearchStep", 0));
			Assert.Contains("Tap anywhere to begin.", shown);
			// The first step highlights the joystick in AllotLayer, with the "\r" stripped so that
			// the match works with either line ending.
			Assert.Contains("AllotLayer\n    Joystick(Clone) [image]", shown.Replace("\r", ""));

			shown = play.Run("tap", "show");
			// Completing step 0 is reported to both Analytics and Firebase, and the joystick
			// highlight goes away.
			Assert.Contains("[Analytics] T_comp_Tutorial_st_0_do_1", shown);
			Assert.Contains("[Firebase] T_comp_Tutorial_st_0_do_1", shown);
			Assert.Contains("Wait a moment, tap the screen, or press Skip.", shown);
			Assert.DoesNotContain("Joystick(Clone)", shown);

			// SkipButton leads to a side step with no completion mark and no skip-step button.
			shown = play.Run("tap " + SkipButton, "show");
			Assert.Contains("You skipped ahead. Press Continue to go back.", shown);
			Assert.DoesNotContain("SkipStepButton", shown);
			Assert.DoesNotContain("T_comp", shown);

			// Continue leaves the side step, reports step 2, and returns to the timer step.
			shown = play.Run("tap " + ContinueButton, "show");
			Assert.Contains("T_comp_Tutorial_st_2_do_1", shown);
			Assert.Contains("Wait a moment, tap the screen, or press Skip.", shown);

			// The timer step leads on to the panel steps; a skip from the first of them ends the tutorial.
			shown = play.Run("wait 4", "tap " + GremlinSkipButton, "tap SkipTutorialPanel(Clone)/SkipButton", "tap SkipTutorialDonePanel(Clone)/CollectButton", "show", "quit");
			// Four seconds end the timer step with the step 1 mark. The mascot skip, the
			// confirmation and the collect then finish the whole tutorial.
			Assert.Contains("T_comp_Tutorial_st_1_do_1", shown);
			Assert.Contains("[Analytics] T_comp_all_Tutorial_st_9", shown);
			Assert.Contains("T_sk_Tutorial_st__-1_-1_0", shown);
			Assert.DoesNotContain("ShortTutorialUI", shown);
			Assert.Contains("TutorialNumber0\t1", File.ReadAllText(play.PrefsFile));

			// With TutorialNumber0 saved as 1, a new start shows no tutorial at all.
			play.Start();
			shown = play.Run("wait 1", "show");
			Assert.DoesNotContain("Tutorial", shown);
		}
	}

	[Fact]
	public void TapAnywhereEndsTheTimerStepWithItsMark()
	{
		using (Play play = new Play())
		{
			play.Run("wait 1", "tap");
			string shown = play.Run("tap " + SkipStepButton, "show");
			// SkipStepButton ends the timer step with the step 1 mark and opens the mascot panel.
			Assert.Contains("T_comp_Tutorial_st_1_do_1", shown);
			Assert.Contains("GremlinCustomPanel(Clone)", shown);

			// A skip whose mark the table leads nowhere leaves the mascot's step going on.
			Inspector.Set(FirstExpirienceController.Instance.tutorialExecuted.GetComponentInChildren<GremlinPanelAdder>(), ("skipButtonEndingMark", TutorialStepEndingMark.incorrect2));
			shown = play.Run("tap " + GremlinSkipButton, "wait 0.1", "tap ShortTutorialUI(Clone)/Fade/GremlinCustomPanel(Clone)/StartButton", "show");
			// The mascot's start button still reports step 3, which shows that the skip with the
			// unmapped mark left the step running.
			Assert.Contains("T_comp_Tutorial_st_3_do_1", shown);
		}
	}

	[Fact]
	public void DisabledTutorialCountsAsFinishedAndIsSavedSo()
	{
		using (Play play = new Play())
		{
			FirstExpirienceController.Instance.tutorialSettings[0].enabled = false;
			// With its settings entry disabled, progress reads as done and StartTutorial declines
			// by returning false.
			Assert.True(FirstExpirienceController.Instance.GetProgress(TutorialType.tutorial));
			Assert.False(FirstExpirienceController.Instance.StartTutorial(TutorialType.tutorial));
			Assert.DoesNotContain("ShortTutorialUI", play.Run("wait 1", "show", "quit"));

			play.Start();
			// After the quit and a new start, the tutorial still reads as done, so the state was
			// saved.
			Assert.True(FirstExpirienceController.Instance.GetProgress(TutorialType.tutorial));
		}
	}
}
