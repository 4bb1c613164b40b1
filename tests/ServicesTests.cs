/*
 * Checks services around play: the play-time figure reported with interstitial ads, sound ducking
 * on start, the screen fade and HUD layout switch, the character window's title panels, and gold
 * saving. Each test opens its own Play. NoTutorial must run before the first Run so that the
 * tutorial's pause does not stop the clock or cover the HUD. Analytics lines are captured by
 * swapping Console.Out around a single call.
 */
using System;
using System.IO;
using FirstExperienceController;
using UnityEngine;
using Xunit;

public class ServicesTests
{
	/// <summary>
	/// Turns the tutorial off before the first frame, as it pauses the game.
	/// </summary>
	private static void NoTutorial()
	{
		// This is the same settings entry that TutorialTests disables to make the tutorial count
		// as finished.
		FirstExpirienceController.Instance.tutorialSettings[0].enabled = false;
	}

	[Fact]
	public void InterstitialEventReportsPlayTimeLessPausedSeconds()
	{
		using (Play play = new Play())
		{
			NoTutorial();
			play.Run("wait 1.5");
			// Worked example: 1.5 + 3.5 + 1.5 = 6.5 seconds run, of which 3.5 are paused, so 3
			// seconds are reported.
			AppInfo.Instance.Pause = true;
			play.Run("wait 3.5");
			AppInfo.Instance.Pause = false;
			play.Run("wait 1.5");

			TextWriter shown = Console.Out;
			StringWriter printed = new StringWriter();
			// Output is redirected only around the one call, so printed holds that call's lines
			// alone, and it is restored at once for later output.
			Console.SetOut(printed);
			MediatorUnityAnalytics.ShowInterstitialAds();
			Console.SetOut(shown);
			Assert.Contains("[Analytics] show interstitial ads {time from start: 3}", printed.ToString());
			Assert.Contains("[Firebase] show_interstitial_ads time_from_start=3", printed.ToString());
		}
	}

	[Fact]
	public void StartSoundDucksSoundAndMusicForItsLength()
	{
		using (Play play = new Play())
		{
			string shown = play.Run("wait 1", "show SoundPlayer");
			// One second in, the start clip plays once at volume 2 while ambience and music are
			// held at 0.5.
			Assert.Contains("Sound [playing ambience volume 0.5] [playing level_start once, volume 2]", shown);
			Assert.Contains("Music [playing music volume 0.5]", shown);

			shown = play.Run("wait 2.5", "show SoundPlayer");
			// After the clip, both are back at 1. The newline in the match proves that nothing
			// follows ambience, so level_start has stopped; the "\r" is stripped so that the match
			// works with either line ending.
			Assert.Contains("Sound [playing ambience volume 1]\n", shown.Replace("\r", ""));
			Assert.Contains("Music [playing music volume 1]", shown);
		}
	}

	[Fact]
	public void DuckingEndsAfterTheClipEvenWhilePaused()
	{
		using (Play play = new Play())
		{
			play.Run("wait 0.5");
			AppInfo.Instance.Pause = true;
			// The pause does not hold the ducking: the volume is 0.5 when paused and 1 three
			// seconds later, while still paused.
			Assert.Equal(0.5f, MSound.volume);
			play.Run("wait 3");
			Assert.Equal(1f, MSound.volume);
			Assert.Equal(1f, MMusic.volume);
		}
	}

	[Fact]
	public void ScreenFadesOutAndMapButtonSwitchesTheHudLayout()
	{
		using (Play play = new Play())
		{
			NoTutorial();
			// Timeline: at 2 seconds the fade image is fully shown, at 3.5 seconds its alpha is
			// 0.5, and at 4.5 seconds nothing at ScreenFade is active.
			Assert.Contains("ScreenFade\n  Image [image]", play.Run("wait 2", "show ScreenFade").Replace("\r", ""));
			Assert.Contains("Image [image alpha 0.5", play.Run("wait 1.5", "show ScreenFade"));
			Assert.Contains("nothing active at ScreenFade", play.Run("wait 1", "show ScreenFade"));

			// Right after the map button, the joystick and minimap are hidden while gold stays
			// shown. A second later the joystick is back but the minimap is still off.
			string shown = play.Run("tap HUD/MapButton", "wait 1", "show HUD");
			Assert.DoesNotContain("Joystick", shown);
			Assert.DoesNotContain("MiniMap", shown);
			Assert.Contains("Gold", shown);

			shown = play.Run("wait 1", "show HUD");
			Assert.Contains("Joystick", shown);
			Assert.DoesNotContain("MiniMap", shown);

			play.Run("tap HUD/SettingsButton");
			// Scrolling shows the scrollbar opaque. Half a second without scrolling fades its
			// alpha to 0.
			Assert.Contains("Scrollbar [image]\n", play.Run("scroll HUD/SettingsWindow 0.5", "wait 0.35", "show HUD/SettingsWindow/Scrollbar").Replace("\r", ""));
			Assert.Contains("Scrollbar [image alpha 0]", play.Run("wait 0.5", "show HUD/SettingsWindow/Scrollbar"));
			// AddPotionsButton sets HealthBig to 100, and closing the window removes it from the
			// HUD.
			play.Run("tap HUD/SettingsWindow/AddPotionsButton", "tap HUD/SettingsWindow/CloseButton");
			Assert.Equal(100, HeroesConsumables.HealthBig);
			Assert.DoesNotContain("SettingsWindow", play.Run("show HUD"));
		}
	}

	[Fact]
	public void CharacterTitlePanelStandsByItsTargetWithTheTextInTwoLinesTheNameAndThePrice()
	{
		using (Play play = Play.Returning())
		{
			play.Run("tap HUD/CharacterButton");
			// The arguments are the parent window, the target, a text key, the position, the name
			// and the price. The key "damage_flying_text" is shown as the two-line text checked
			// below.
			TitlePanelCharacterPanel.SetTitled((RectTransform)Host.Find("Menu/CharacterWindow").transform,
				(RectTransform)Host.Find("Menu/CharacterWindow/HealthPotion").transform, "damage_flying_text", TitlePosition.upper, "Health potion", "100");
			string shown = play.Run("wait 0.1", "show Menu/CharacterWindow/TitlePanelCharacterPanel(Clone)").Replace("\r", "");
			Assert.Contains("Panel [image] [at 0, 200]\n    Text \"Enemies can hurt you while you\nfly. Land to fight back.", shown);
			// The name and price sit with the panel 200 units up, while the arrow sits at 100,
			// between the panel and the potion.
			Assert.Contains("Name \"Health potion\" [at 0, 200]\n    Price \"100\" [at 0, 200]\n    Arrow [image] [at 0, 100]", shown);
		}
	}

	[Fact]
	public void CharacterTitlePanelButtonRunsItsActionOnAClick()
	{
		using (Play play = Play.Returning())
		{
			int clicks = 0;
			play.Run("tap HUD/CharacterButton");
			TitlePanelCharacterPanelButton.SetTitled((RectTransform)Host.Find("Menu/CharacterWindow").transform,
				(RectTransform)Host.Find("Menu/CharacterWindow/HealthPotion").transform, "damage_flying_text", TitlePosition.upper, "Health potion", "100", () => clicks++);
			// The button variant adds a Panel/ActionButton whose single tap runs the given action
			// once.
			play.Run("wait 0.1", "tap Menu/CharacterWindow/TitlePanelCharacterPanelButton(Clone)/Panel/ActionButton");
			Assert.Equal(1, clicks);
		}
	}

	/// <summary>
	/// Opens the character window and titles its health potion with both character title panels at
	/// the position, for a frame.
	/// </summary>
	private static void TitleBothCharacterPanels(Play play, TitlePosition position)
	{
		play.Run("tap HUD/CharacterButton");
		RectTransform window = (RectTransform)Host.Find("Menu/CharacterWindow").transform;
		RectTransform potion = (RectTransform)Host.Find("Menu/CharacterWindow/HealthPotion").transform;
		TitlePanelCharacterPanel.SetTitled(window, potion, "damage_flying_text", position, "Health potion", "100");
		TitlePanelCharacterPanelButton.SetTitled(window, potion, "damage_flying_text", position, "Health potion", "100", () => { });
		// The short wait runs a few frames, so callers read the panels after they have been laid
		// out.
		play.Run("wait 0.1");
	}

	[Fact]
	public void CharacterTitlePanelsInsideTheirTargetShowTheTextWithoutTheirBackground()
	{
		using (Play play = Play.Returning())
		{
			TitleBothCharacterPanels(play, TitlePosition.inside);
			string shown = play.Run("show Menu/CharacterWindow/TitlePanelCharacterPanel(Clone)", "show Menu/CharacterWindow/TitlePanelCharacterPanelButton(Clone)");
			// Inside its target each panel keeps its text but makes its background transparent
			// with alpha 0.
			Assert.Contains("TitlePanelCharacterPanel(Clone)\n  Panel [image alpha 0]", shown.Replace("\r", ""));
			Assert.Contains("TitlePanelCharacterPanelButton(Clone)\n  Panel [image alpha 0]", shown.Replace("\r", ""));
		}
	}

	[Fact]
	public void CharacterTitlePanelsOnTheLeftPointTheirArrowsRightAtTheTarget()
	{
		using (Play play = Play.Returning())
		{
			TitleBothCharacterPanels(play, TitlePosition.left);
			// To the left of the target, the arrows are turned 180 degrees about z, compared to
			// one decimal place.
			Assert.Equal(180f, Host.Find("Menu/CharacterWindow/TitlePanelCharacterPanel(Clone)/Panel/Arrow").transform.rotation.eulerAngles.z, 1);
			Assert.Equal(180f, Host.Find("Menu/CharacterWindow/TitlePanelCharacterPanelButton(Clone)/Panel/Arrow").transform.rotation.eulerAngles.z, 1);
		}
	}

	[Fact]
	public void GoldAddedAndSpentIsSavedShownAndAnnounced()
	{
		using (Play play = new Play())
		{
			int changes = 0;
			Action counted = () => changes++;
			AchievementsManager.onGoldChanged += counted;
			// Worked example: 300 - 120 = 180. Each call fires onGoldChanged once, giving two
			// changes. The handler is removed before the checks so that later gold changes are not
			// counted.
			AchievementsManager.AddGold(300);
			AchievementsManager.RemoveGold(120);
			AchievementsManager.onGoldChanged -= counted;
			Assert.Equal(2, changes);
			Assert.Contains("Text \"180\"", play.Run("show HUD/Gold"));

			play.Run("quit");
			play.Start();
			Assert.Equal(180, AchievementsManager.CurrentGold);
			// PrefsFile stores one tab-separated key and value per line, and Gold is saved as 180
			// across the quit.
			Assert.Contains("Gold\t180", File.ReadAllText(play.PrefsFile));
		}
	}
}
