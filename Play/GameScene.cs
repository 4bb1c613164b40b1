using System.Collections.Generic;
using FirstExperienceController;
using StandIn;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scene, as the editor would hold it: the managers, the HUD with its elements, and the
/// tutorial with its activator. Each object has the components and serialized values its jobs need.
/// </summary>
public static partial class GameScene
{
	public static void Build()
	{
		GameObject managers = new GameObject("Managers");
		managers.AddComponent<AppInfo>();
		managers.AddComponent<TestPause>();
		FirstExpirienceController tutorials = managers.AddComponent<FirstExpirienceController>();
		Inspector.Set(tutorials, ("tutorials", new List<Tutorial> { Engine.BuildAsset(BuildTutorial), Engine.BuildAsset(BuildProgressTutorial) }));
		tutorials.tutorialSettings = new[]
		{
			new FirstExpirienceController.TutorialActivationSettings { name = "tutorial" },
			new FirstExpirienceController.TutorialActivationSettings { name = "controlsTutorial", type = TutorialType.controlsTutorial }
		};

		GameObject hud = new GameObject("HUD", typeof(RectTransform));
		hud.AddComponent<GTAUIManager>();
		HudElement(hud, "CharAvatar", UIElement.charAvatar);
		HudElement(hud, "Joystick", UIElement.joystick);
		BuildServices(managers, hud);
		BuildHero(hud);
		BuildCombat(hud);
		BuildWeapons(hud);
		BuildCars();
		BuildNpcs();
		BuildMap(hud);
		BuildMarket(hud);
		BuildLevels(hud);
		BuildBoss(hud);
		BuildAlerts(hud);
		BuildQuests(hud);
		BuildGuidance(hud);

		BuildTutorialPanels();
		new GameObject("TutorialActivator").AddComponent<TutorialActivator>();
		BuildProgressTutorialActivator(hud);
		BuildCrossPromo();
	}

	private static GameObject HudElement(GameObject hud, string name, UIElement element)
	{
		GameObject widget = new GameObject(name, typeof(RectTransform));
		widget.transform.SetParent(hud.transform);
		widget.AddComponent<Image>();
		widget.AddComponent<UIManagebleElement>().element = element;
		return widget;
	}

	/// <summary>
	/// The tutorial prefab. Its table (TransitionMatrixAsset 0) leads from the tap-anywhere step
	/// straight to the timer step, whose skip (incorrect1) opens the side step; the side step's
	/// Continue ends it with none, back to the timer step, whose end leads on to the panel steps
	/// (PanelSteps). A skip of the panel steps (incorrect1) opens the skip panel, step 8, whose visit
	/// is reported when the tutorial ends. The side step's Guide button (additional1) opens the guidance
	/// tour (GuidanceSteps), which leads on to the mascot.
	/// </summary>
	private static Tutorial BuildTutorial()
	{
		Tutorial tutorial = new GameObject("Tutorial").AddComponent<Tutorial>();

		PushAnywhereTutorialStep tapAnywhere = Step<PushAnywhereTutorialStep>(tutorial, "TapAnywhereStep", 0, "tutorial_tap_anywhere");
		tapAnywhere.buttonsToAllot.Add(UIElement.joystick);
		Inspector.Set(tapAnywhere, ("activateFade", true));

		EmptyTutorialStep timer = Step<EmptyTutorialStep>(tutorial, "TimerStep", 1, "tutorial_wait_or_skip");
		Inspector.Set(timer, ("showSkipButton", true));
		timer.gameObject.AddComponent<TimerEndStep>();

		EmptyTutorialStep side = Step<EmptyTutorialStep>(tutorial, "SideStep", 2, "tutorial_side_step");
		GameObject continueButton = new GameObject("ContinueButton", typeof(RectTransform));
		continueButton.transform.SetParent(side.transform);
		continueButton.AddComponent<Image>();
		CompleteStepWithMarkMethodContainer backToPausedStep = continueButton.AddComponent<CompleteStepWithMarkMethodContainer>();
		Inspector.Set(backToPausedStep, ("doneMark", TutorialStepEndingMark.none));
		UnityEventTools.AddPersistentListener(continueButton.AddComponent<Button>().onClick, backToPausedStep.FireMethod);

		List<TutorialStep> steps = new List<TutorialStep> { tapAnywhere, timer, side };
		steps.AddRange(PanelSteps(tutorial));
		steps.AddRange(GuidanceSteps(tutorial, side));
		Inspector.Set(tutorial, ("tutorialSteps", steps), ("analyticsSearchStep", 8));
		return tutorial;
	}

	private static T Step<T>(Tutorial tutorial, string name, int index, string message) where T : TutorialStep
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(tutorial.transform);
		T step = go.AddComponent<T>();
		step.FSMStateIndex = index;
		return Inspector.Set(step, ("message", message));
	}
}
