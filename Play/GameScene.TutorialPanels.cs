using System.Collections.Generic;
using CinemaDirector;
using FirstExperienceController;
using StandIn;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The tutorial's panels: the comic and cutscene players of the scene, and the tutorial's steps that
/// show the mascot, a compliment, a comic, a cutscene, the end panel and the skip panels.
/// </summary>
public static partial class GameScene
{
	private static void BuildTutorialPanels()
	{
		GameObject comixCanvas = new GameObject("ComixCanvas", typeof(RectTransform));
		comixCanvas.AddComponent<Canvas>();
		Inspector.Set(comixCanvas.AddComponent<ComixController>(), ("comixes", new[] { Engine.BuildAsset(BuildComix) }));

		GameObject cutscenes = new GameObject("Cutscenes");
		GameObject intro = new GameObject("IntroCutscene");
		intro.transform.SetParent(cutscenes.transform);
		intro.SetActive(false);
		Cutscene introCutscene = Inspector.Set(intro.AddComponent<Cutscene>(), ("duration", 3f));
		// Its actor, a thug ahead of the hero, there while it plays; the log follows its switching on and off.
		Transform actor = NpcPrefab("IntroThug", CharacterFraction.Enemy);
		actor.position = new Vector3(0f, 0f, 8f);
		Inspector.Set(intro.AddComponent<SpawnGameObject>(), ("gameObjectToSpawn", actor));
		intro.AddComponent<DebugViewDisable>();
		Inspector.Set(cutscenes.AddComponent<CutsceneController>(), ("cutscenes", new[] { introCutscene }));
	}

	/// <summary>
	/// Comic 0: two pages of one message each; a tap on the comic turns the page.
	/// </summary>
	private static Comix BuildComix()
	{
		GameObject root = new GameObject("Comix", typeof(RectTransform));
		root.AddComponent<Image>();
		Comix comix = root.AddComponent<Comix>();
		foreach (string page in new[] { "comix_page_1", "comix_page_2" })
		{
			GameObject step = new GameObject("Page", typeof(RectTransform));
			step.transform.SetParent(root.transform);
			step.AddComponent<Image>();
			step.AddComponent<ComixStep>().comixMessages = new[] { page };
		}
		GameObject text = new GameObject("Text", typeof(RectTransform));
		text.transform.SetParent(root.transform);
		Inspector.Set(comix, ("comixText", text.AddComponent<Text>()));
		UnityEventTools.AddPersistentListener(root.AddComponent<Button>().onClick, comix.NextStep);
		return comix;
	}

	/// <summary>
	/// Steps 3 to 9 of the tutorial: the mascot (start leads on, skip asks to skip), the compliment
	/// (gone after 2 seconds, the step after 4; its Skip asks to skip), the comic, the cutscene and
	/// the end panel; then the skip panel (accept leads to the skip-done panel, cancel goes back) and
	/// the skip-done panel.
	/// </summary>
	private static List<TutorialStep> PanelSteps(Tutorial tutorial)
	{
		EmptyTutorialStep gremlin = Step<EmptyTutorialStep>(tutorial, "GremlinStep", 3, string.Empty);
		Inspector.Set(gremlin, ("activateFade", true));
		Inspector.Set(gremlin.gameObject.AddComponent<GremlinPanelAdder>(),
			("isSkipAvailable", true), ("emotion", GremlinEmotion.happy), ("panelName", "gremlin_name"),
			("panelMainTexts", new[] { "gremlin_hello", "gremlin_skip_hint" }), ("startButtonText", "gremlin_start"));

		EmptyTutorialStep compliment = Step<EmptyTutorialStep>(tutorial, "ComplimentStep", 4, "tutorial_compliment_step");
		Inspector.Set(compliment, ("showSkipButton", true));
		Inspector.Set(compliment.gameObject.AddComponent<ComplimentPanelAdder>(),
			("complimentBarPosition", new Vector2(0.5f, 0.8f)), ("complimentTexts", new[] { "compliment_title", "compliment_text" }), ("complimentTime", 2f));
		Inspector.Set(compliment.gameObject.AddComponent<TimerEndStep>(), ("endIfClickedAnywhere", false), ("endTime", 4f));

		EmptyTutorialStep comix = Step<EmptyTutorialStep>(tutorial, "ComixStep", 5, "tutorial_comix_step");
		comix.gameObject.AddComponent<ShowComixAdditionalEffect>();

		EmptyTutorialStep cutscene = Step<EmptyTutorialStep>(tutorial, "CutsceneStep", 6, string.Empty);
		Inspector.Set(cutscene, ("pauseNeeded", false));
		cutscene.gameObject.AddComponent<CutScenePalyer>();

		EmptyTutorialStep end = Step<EmptyTutorialStep>(tutorial, "EndStep", 7, string.Empty);
		Inspector.Set(end, ("activateFade", true));
		Inspector.Set(end.gameObject.AddComponent<EndPanelAdder>(),
			("panelName", "end_panel_name"), ("panelMainText", "end_panel_text"), ("rewardText", "end_panel_reward"), ("startButtonText", "end_panel_start"),
			("goldReward", 500), ("expReward", 100), ("reward1", 2), ("reward2", 1), ("reward3", 2), ("reward4", 1));

		EmptyTutorialStep skip = Step<EmptyTutorialStep>(tutorial, "SkipStep", 8, string.Empty);
		skip.gameObject.AddComponent<SkipPanelAdder>();

		EmptyTutorialStep skipDone = Step<EmptyTutorialStep>(tutorial, "SkipDoneStep", 9, string.Empty);
		Inspector.Set(skipDone.gameObject.AddComponent<SkipTutorialDonePanelAdder>(),
			("rewardEnergySmall", 2), ("rewardEnergyBig", 1), ("rewardHealthSmall", 2), ("rewardHealthBig", 1), ("rewardGold", 300), ("rewardExp", 50));

		return new List<TutorialStep> { gremlin, compliment, comix, cutscene, end, skip, skipDone };
	}
}
