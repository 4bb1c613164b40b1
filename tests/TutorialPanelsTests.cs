/*
 * Checks the short tutorial's panels after its first steps: the mascot panel, the compliment, the
 * comic, the end panel and both skip dialogs. ToGremlin brings every test to the mascot panel, and
 * the constants are the scene paths of the panel clones that Run taps and shows. The tests check
 * the order and timing of the panels, the analytics marks printed for each step, and the gold,
 * consumables and saved prefs left when the tutorial ends.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class TutorialPanelsTests
{
	private const string Gremlin = "ShortTutorialUI(Clone)/Fade/GremlinCustomPanel(Clone)";
	private const string Compliment = "ShortTutorialUI(Clone)/Fade/ComplimentMiniPanel(Clone)";
	private const string Comic = "ComixCanvas/Comix(Clone)";
	private const string EndPanel = "ShortTutorialUI(Clone)/Fade/EndTutorialPanel(Clone)";
	private const string SkipPanel = "SkipTutorialPanel(Clone)";
	private const string SkipDonePanel = "SkipTutorialDonePanel(Clone)";

	/// <summary>
	/// Runs the first steps (tap anywhere, the timer step) up to the mascot's panel.
	/// </summary>
	private static string ToGremlin(Play play)
	{
		// After the first wait, the plain tap ends the tap-anywhere step and SkipStepButton ends
		// the timer step. The mascot panel is then shown and returned.
		return play.Run("wait 1", "tap", "tap ShortTutorialUI(Clone)/SkipStepButton", "show " + Gremlin);
	}

	[Fact]
	public void PanelsShowInTurnAndTheEndPanelGrantsItsRewards()
	{
		using (Play play = new Play())
		{
			string shown = ToGremlin(play);
			Assert.Contains("Chiiwii [image Chiiwii_happy]", shown);
			Assert.Contains("Hi, hero!", shown);

			shown = play.Run("tap " + Gremlin + "/StartButton", "show " + Compliment);
			Assert.Contains("\"Great job!\"", shown);
			// The compliment is gone within 2.5 seconds, and the next step's text replaces it.
			shown = play.Run("wait 2.5", "show");
			Assert.DoesNotContain("ComplimentMiniPanel", shown);
			Assert.Contains("Get ready for the story.", shown);

			// The first comic page is shown, then a tap turns to the second page.
			shown = play.Run("wait 2", "show " + Comic, "tap " + Comic, "show " + Comic);
			Assert.Contains("The city sleeps", shown);
			Assert.Contains("Only one hero", shown);
			// A second tap finishes the comic: comix_complete is reported and IntroCutscene runs,
			// but step 6 is not marked yet.
			shown = play.Run("tap " + Comic, "show");
			Assert.Contains("[Analytics] comix_complete", shown);
			Assert.Contains("IntroCutscene", shown);
			Assert.DoesNotContain("T_comp_Tutorial_st_6", shown);

			// The end panel appears after the cutscene, with the step 6 mark and a reward of 2
			// pieces.
			shown = play.Run("wait 3.5", "show " + EndPanel);
			Assert.Contains("T_comp_Tutorial_st_6_do_1", shown);
			Assert.Contains("\"Tutorial complete!\"", shown);
			Assert.Contains("\"2 pcs.\"", shown);

			shown = play.Run("tap " + EndPanel + "/StartButton", "wait 1", "show");
			Assert.Contains("T_comp_all_Tutorial_st_7", shown);
			Assert.DoesNotContain("ShortTutorialUI", shown);
			// Starting from the end panel grants 500 gold, which the HUD shows and prefs save,
			// while HealthSmall stays 0. TutorialNumber0 is saved as 1.
			Assert.Contains("Text \"500\"", play.Run("show HUD/Gold", "quit"));
			Assert.Equal(500, AchievementsManager.CurrentGold);
			Assert.Equal(0, HeroesConsumables.HealthSmall);
			string prefs = File.ReadAllText(play.PrefsFile);
			Assert.Contains("Gold\t500", prefs);
			Assert.Contains("TutorialNumber0\t1", prefs);
		}
	}

	[Fact]
	public void SkipAsksThenCancelGoesBackAndAcceptEndsTheTutorialWithItsReward()
	{
		using (Play play = new Play())
		{
			ToGremlin(play);
			// Skip swaps the mascot panel for the confirmation dialog.
			string shown = play.Run("tap " + Gremlin + "/SkipButton", "show");
			Assert.Contains("Skip the tutorial?", shown);
			Assert.DoesNotContain("GremlinCustomPanel", shown);

			shown = play.Run("tap " + SkipPanel + "/CancelButton", "show");
			// Cancel reports step 8 and brings the mascot panel back in place of the dialog.
			Assert.Contains("T_comp_Tutorial_st_8_do_1", shown);
			Assert.Contains("GremlinCustomPanel(Clone)", shown);
			Assert.DoesNotContain("SkipTutorialPanel", shown);

			// A canvas already off stays off once the skip-done panel is collected.
			Canvas comix = Host.Find("ComixCanvas").GetComponent<Canvas>();
			comix.enabled = false;
			// Confirming the skip shows the done panel, offering 2 pieces and a collect button.
			shown = play.Run("tap " + Gremlin + "/SkipButton", "tap " + SkipPanel + "/SkipButton", "show " + SkipDonePanel);
			Assert.Contains("\"2 pcs.\"", shown);
			Assert.Contains("CollectButton [image] [button]", shown);

			// With no video loaded, AdsButton closes the done panel and leaves the
			// NoInternetWindow. Closing that window lets the done panel be collected.
			shown = play.Run("tap " + SkipDonePanel + "/AdsButton", "show");
			Assert.DoesNotContain(SkipDonePanel, shown);
			shown = play.Run("tap HUD/NoInternetWindow/Window/CloseButton", "tap " + SkipDonePanel + "/CollectButton", "show", "quit");
			Assert.Contains("T_comp_all_Tutorial_st_9", shown);
			// The skip is reported with the two steps done before the last visit of the skip panel.
			Assert.Contains("T_sk_Tutorial_st__1_8_8", shown);
			Assert.DoesNotContain("ShortTutorialUI", shown);
			// The skip grants 300 gold and no energy, and it leaves the comic canvas as it was.
			Assert.Equal(300, AchievementsManager.CurrentGold);
			Assert.Equal(0, HeroesConsumables.EnergySmall);
			Assert.False(comix.enabled);
			Assert.Contains("TutorialNumber0\t1", File.ReadAllText(play.PrefsFile));
		}
	}

	[Fact]
	public void CancelledSkipResumesTheSameStep()
	{
		using (Play play = new Play())
		{
			ToGremlin(play);
			// Start moves on to the compliment step. A cancelled skip from there must keep that
			// step and its panel.
			play.Run("tap " + Gremlin + "/StartButton", "wait 1");
			string shown = play.Run("tap ShortTutorialUI(Clone)/SkipButton", "tap " + SkipPanel + "/CancelButton", "show");
			Assert.Contains("Get ready for the story.", shown);
			Assert.Contains("ComplimentMiniPanel(Clone)", shown);

			// Once it has gone, a skip cancelled again shows it for its whole time again.
			play.Run("wait 2.2");
			shown = play.Run("tap ShortTutorialUI(Clone)/SkipButton", "tap " + SkipPanel + "/CancelButton", "wait 0.2", "show");
			Assert.Contains("ComplimentMiniPanel(Clone)", shown);
		}
	}

	[Fact]
	public void SkipDonePotionsComeOnlyAfterAWatchedVideo()
	{
		using (Play play = new Play())
		{
			ToGremlin(play);
			play.Run("tap " + Gremlin + "/SkipButton", "tap " + SkipPanel + "/SkipButton");
			// A loaded video makes AdsButton play it: the panel reports RV_skip_tutorial and hides
			// its collect button.
			AdsManager.Instance.LoadRewardedVideo();
			string shown = play.Run("tap " + SkipDonePanel + "/AdsButton", "show " + SkipDonePanel);
			Assert.Contains("RV_skip_tutorial", shown);
			Assert.DoesNotContain("CollectButton", shown);

			play.Run("tap " + SkipDonePanel + "/BonusButton");
			// The bonus grants EnergySmall 2, EnergyBig 1, HealthSmall 2 and HealthBig 1, plus the
			// same 300 gold as the collect route.
			Assert.Equal(new[] { 2, 1, 2, 1 }, new[] { HeroesConsumables.EnergySmall, HeroesConsumables.EnergyBig, HeroesConsumables.HealthSmall, HeroesConsumables.HealthBig });
			Assert.Equal(300, AchievementsManager.CurrentGold);
		}
	}
}
