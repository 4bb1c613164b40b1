/*
 * Walks the first-run tutorial's guidance tour through scripted taps and checks what each step
 * shows. ToGuidance reaches the tour's first step, and TapOn advances one step. The tests check
 * each step's effects (texts, outlines, sort order, target markers, the map finger, health
 * messages, a progress bar), that every effect is undone when its step ends, and that a replaced
 * avatar listener comes back. They also cover a one-word TitlePanel title and FireMethodByTime
 * firing once after its delay.
 */
using FirstExperienceController;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GuidanceTests
{
	private const string TutorialUI = "ShortTutorialUI(Clone)";
	/// <summary>
	/// Tapping the tutorial UI's SkipStepButton is how every test moves the tour on by one step.
	/// </summary>
	private const string TapOn = "tap ShortTutorialUI(Clone)/SkipStepButton";

	/// <summary>
	/// Tap anywhere, the timer step's Skip, and the side step's Guide button: the tour's first step.
	/// </summary>
	private static string ToGuidance(Play play)
	{
		// Returns the final "show" output, taken before any step has moved on.
		return play.Run("wait 1", "tap", "tap " + TutorialUI + "/SkipButton", "tap Tutorial(Clone)/SideStep/GuideButton", "show");
	}

	/// <summary>
	/// Counts its calls.
	/// </summary>
	private class CountingMethod : MethodContainer
	{
		/// <summary>
		/// Public so the test can read how many times Method ran.
		/// </summary>
		public int Fired;

		protected override void Method()
		{
			Fired++;
		}
	}

	[Fact]
	public void TheTourShowsEachEffectInItsStepAndLeadsOnToTheMascot()
	{
		using (Play play = new Play())
		{
			// Dropping "\r" lets the multi-line expectations, written with "\n", match on any line
			// ending.
			string shown = ToGuidance(play).Replace("\r", "");
			Assert.Contains("T_comp_Tutorial_st_2_do_1", shown);
			Assert.Contains("Text \"Your\ngold\" [at 0, -200]", shown);
			Assert.Contains("Arrow [image] [at 0, -100]", shown);
			// The avatar's clone is shown nested under AllotLayer, indented by four spaces.
			Assert.Contains("AllotLayer\n    CharAvatar(Clone) [image] [button] [outline yellow]", shown);
			Assert.Contains(TutorialUI + " [order 4]", shown);
			Assert.DoesNotContain("MiniMap", shown);

			play.Run(TapOn, "wait 1");
			// The enemy's world position is projected to screen space; the marker must lie within
			// 10.01 pixels of it, with z dropped.
			Vector3 enemy = Camera.main.WorldToScreenPoint(Host.Find("Enemies/Thug1").transform.position);
			shown = play.Run("show " + TutorialUI, "show Hero/TargetArrow(Clone)");
			Assert.Contains("UITargetMarker [image red]", shown);
			Vector3 marker = Host.Find(TutorialUI + "/Fade/UITargetMarker").transform.position;
			Assert.True(Vector3.Distance(marker, new Vector3(enemy.x, enemy.y, 0f)) <= 10.01f);
			Assert.Contains("Arrow at (0.5, 2.1, 0.7) [visible]", shown);

			shown = play.Run(TapOn, "tap HUD/MiniMap/MapImage", "show HUD/MapWindow/Map");
			Assert.Contains("QuestPlaceMark [image icon_quest] [button] [at 50, -40]", shown);
			Assert.Contains("Finger(Clone) [image finger] [at 50, -40]", shown);

			shown = play.Run("tap HUD/MapWindow/Map/QuestPlaceMark", "tap HUD/MapWindow/CloseButton", "show " + TutorialUI);
			Assert.Contains("TapAnimation(Clone) [image tap] [at 0, -20]", shown);
			Assert.Contains("GuidePanel(Clone) [image panel]", shown);

			// Health set to 20 brings up the low-health message; raising it to 50 swaps in the
			// other message.
			shown = play.Run(TapOn, "send Hero set_currentHealth 20", "show " + TutorialUI);
			Assert.Contains("Message \"Your health is low! Drink a potion.\" [at 0, 40]", shown);
			Assert.Contains("Message \"Keep an eye on your health. Tap to go on.\"", play.Run("send Hero set_currentHealth 50", "show " + TutorialUI));

			shown = play.Run(TapOn, "tap HUD/CharAvatar", "show");
			Assert.Contains("T_comp_Tutorial_st_15_do_1", shown);
			Assert.Contains("ProgressBar [slider 0.5] [at 0, -30]", shown);

			// After 3.2 s a Passerby with 20 health is spawned and punched once to 10/20, while
			// the hero stays at full health. The punch adds nothing to the combo, and Fire2 starts
			// no super attack.
			shown = play.Run("wait 3.2", "show Hero", "send DebugSpawn Spawn", "press Fire1", "wait 0.1", "send Hero OnEndAnimationAttack", "press Fire2", "wait 0.1", "show Hero", "show Passerby(Clone)");
			Assert.Contains("T_comp_Tutorial_st_16_do_1", shown);
			Assert.Contains("[health 100/100]", shown);
			Assert.Contains("Passerby(Clone) at", shown);
			Assert.Contains("[health 10/20]", shown);
			Assert.DoesNotContain("[combo 1/5]", shown);
			Assert.False(Host.Find("Hero").GetComponent<UnityStandardAssets.Characters.ThirdPerson.GTAThirdPersonCharacter>().IsSuperAttake);

			shown = play.Run(TapOn, "show " + TutorialUI);
			Assert.Contains("T_comp_Tutorial_st_17_do_1", shown);
			Assert.Contains("GremlinCustomPanel(Clone)", shown);
		}
	}

	[Fact]
	public void AOneWordTitleInsideItsTargetKeepsItsLettersAndShowsNoBackground()
	{
		using (Play play = Play.Returning())
		{
			// The title is placed inside the HUD's Gold element; the expected output is a fully
			// transparent background and the text kept in one piece.
			TitlePanel.SetTitled((RectTransform)Host.Find("HUD").transform, (RectTransform)Host.Find("HUD/Gold").transform, "gremlin_name", TitlePosition.inside);
			string shown = play.Run("wait 0.1", "show HUD/TitlePanel(Clone)").Replace("\r", "");
			Assert.Contains("Panel [image alpha 0]", shown);
			Assert.Contains("Text \"Chiiwii\"", shown);
		}
	}

	[Fact]
	public void EveryEffectUndoesItselfWhenItsStepEnds()
	{
		using (Play play = new Play())
		{
			ToGuidance(play);
			string shown = play.Run(TapOn, "show");
			// Once the step ends, its title, highlighted clone, outline and sort order are gone
			// and the hidden HUD parts are back.
			Assert.DoesNotContain("TitlePanel", shown);
			Assert.DoesNotContain("CharAvatar(Clone)", shown);
			Assert.DoesNotContain("[outline", shown);
			Assert.DoesNotContain("[order", shown);
			Assert.Contains("MiniMap [image]", shown);
			Assert.Contains("Joystick [image]", shown);
			shown = play.Run("wait 1", TapOn, "show");
			Assert.DoesNotContain("UITargetMarker", shown);
			Assert.DoesNotContain("TargetArrow", shown);

			shown = play.Run("tap HUD/MiniMap/MapImage", "tap HUD/MapWindow/Map/QuestPlaceMark", "show HUD/MapWindow/Map", TapOn, "show " + TutorialUI);
			Assert.DoesNotContain("Finger", shown);
			Assert.DoesNotContain("Animation(Clone)", shown);
			Assert.DoesNotContain("GuidePanel", shown);
			// After the map step the text bar is anchored at (0.5, 0.9); later checks expect it
			// back at (0.5, 0.5).
			Assert.Equal(new Vector2(0.5f, 0.9f), Host.Find(TutorialUI + "/TextBar").GetComponent<RectTransform>().anchorMin);

			shown = play.Run("send Hero set_currentHealth 20", TapOn, "show " + TutorialUI, "tap HUD/CharAvatar", "wait 3.2", "show " + TutorialUI);
			Assert.Contains("Tap your avatar to go on.", shown);
			Assert.DoesNotContain("Your health is low!", shown);
			Assert.Equal(new Vector2(0.5f, 0.5f), Host.Find(TutorialUI + "/TextBar").GetComponent<RectTransform>().anchorMin);
			Assert.DoesNotContain("ProgressBar", shown);
		}
	}

	[Fact]
	public void AReplacedButtonListenerIsRestored()
	{
		using (Play play = new Play())
		{
			ToGuidance(play);
			play.Run(TapOn, TapOn, "tap HUD/MiniMap/MapImage", "tap HUD/MapWindow/Map/QuestPlaceMark", "tap HUD/MapWindow/CloseButton", TapOn, TapOn);
			// At this step the first avatar tap only advances the tutorial, and no character
			// window opens.
			string shown = play.Run("tap HUD/CharAvatar", "show");
			Assert.Contains("T_comp_Tutorial_st_15_do_1", shown);
			Assert.DoesNotContain("CharacterWindow", shown);

			// A second tap opens the character window, showing the avatar button's own listener is
			// back.
			shown = play.Run("tap HUD/CharAvatar", "show Menu");
			Assert.DoesNotContain("T_comp_Tutorial_st_16", shown);
			Assert.Contains("CharacterWindow", shown);
		}
	}

	[Fact]
	public void TheTimedMethodFiresOnceAfterItsTime()
	{
		using (Play play = new Play())
		{
			// Saved before play.Start() so the value is already stored when the game starts.
			PlayerPrefs.SetInt("TutorialNumber0", 1);
			PlayerPrefs.Save();
			play.Start();
			GameObject go = new GameObject("Timed");
			CountingMethod method = go.AddComponent<CountingMethod>();
			// Inspector.Set returns the component it set, so timed can be used directly. With
			// fireTime 1, nothing fires by 0.9 s, exactly once by 1.1 s, and still once after 3.1
			// s.
			FireMethodByTime timed = Inspector.Set(go.AddComponent<FireMethodByTime>(), ("methodToFire", method), ("fireTime", 1f));
			timed.InitEffect();
			play.Run("wait 0.9");
			Assert.Equal(0, method.Fired);
			play.Run("wait 0.2");
			Assert.Equal(1, method.Fired);
			play.Run("wait 2");
			Assert.Equal(1, method.Fired);
		}
	}
}
