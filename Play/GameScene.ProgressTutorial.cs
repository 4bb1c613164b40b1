using System.Collections.Generic;
using FirstExperienceController;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// The second tutorial, of the controls: its activator starts it once the hero stands on the ground
/// with the first episode's kill quest launched. Its steps (table 1 of TransitionMatrixAsset, each
/// leading straight on to the next) fill a progress bar by the joystick, the camera, flying up and
/// down and in all directions, and the counter button's taps; others end by a condition (flying,
/// grounded, a counter possible, the super attack ready), by the chosen enemy, and by the battle's
/// start and end. No step pauses the game.
/// </summary>
public static partial class GameScene
{
	private static void BuildProgressTutorialActivator(GameObject hud)
	{
		// The counter button, a HUD button: a tap is a tap of the virtual Fire3.
		GameObject counterButton = hud.transform.Find("ContrAttackButton").gameObject;
		counterButton.GetComponent<UIManagebleElement>().type = UIManagebleElementType.Button;
		counterButton.AddComponent<Button>().onClick.AddListener(() =>
		{
			CrossPlatformInputManager.SetButtonDown("Fire3");
			CrossPlatformInputManager.SetButtonUp("Fire3");
		});

		GameObject activator = new GameObject("ControlsActivator");
		activator.AddComponent<PlayerIsGroundedCondition>();
		Inspector.Set(activator.AddComponent<QuestIsLaunchedCondition>(), ("episodeNumber", 0), ("questNumber", 1));
		Inspector.Set(activator.AddComponent<TutorialActivator>(), ("tutorialType", TutorialType.controlsTutorial));
	}

	private static Tutorial BuildProgressTutorial()
	{
		Tutorial tutorial = new GameObject("ProgressTutorial").AddComponent<Tutorial>();
		List<TutorialStep> steps = new List<TutorialStep>
		{
			ProgressStep<MoveJoystickProcessChanger>(tutorial, "JoystickStep", 0, "controls_move"),
			SwipeHint(ProgressStep<MoveCameraProcessChanger>(tutorial, "CameraStep", 1, "controls_camera")),
			ConditionStep<PlayerIsFlyingCondition>(tutorial, "TakeOffStep", 2, "controls_take_off"),
			ProgressStep<MoveUpAndDownProgressChanger>(tutorial, "UpAndDownStep", 3, "controls_up_down"),
			ProgressStep<FlyAllDirectionsProgressChanger>(tutorial, "FlyAroundStep", 4, "controls_fly_around"),
			ConditionStep<PlayerIsGroundedCondition>(tutorial, "LandStep", 5, "controls_land"),
			Inspector.Set(Step<ChooseEnemyShortTutorialStep>(tutorial, "ChooseEnemyStep", 6, "controls_choose_enemy"), ("pauseNeeded", false)),
			BattleStep<BattleStartedEndTutorialStep>(tutorial, "BattleStartStep", 7, "controls_battle_start"),
			ConditionStep<PlayerCanCounterAttackCondition>(tutorial, "CounterReadyStep", 8, "controls_counter_ready")
		};
		ProcessTutorialStep counter = ProgressStep<PushButtonProgressChanger>(tutorial, "CounterButtonStep", 9, "controls_counter_button");
		Inspector.Set(counter.GetComponent<PushButtonProgressChanger>(), ("buttonToPush", UIElement.contrAttackButton));
		steps.Add(counter);
		steps.Add(ConditionStep<PlayerCanSuperAttack>(tutorial, "SuperAttackStep", 10, "controls_super_attack"));
		steps.Add(BattleStep<BattleEndedEndTutorialStep>(tutorial, "BattleEndStep", 11, "controls_battle_end"));
		Inspector.Set(tutorial, ("transitionMatrixIndex", 1), ("type", TutorialType.controlsTutorial), ("tutorialSteps", steps));
		return tutorial;
	}

	/// <summary>
	/// A step whose bar the changer fills; it ends half a second after the bar is full.
	/// </summary>
	private static ProcessTutorialStep ProgressStep<T>(Tutorial tutorial, string name, int index, string message) where T : MonoBehaviour
	{
		ProcessTutorialStep step = Step<ProcessTutorialStep>(tutorial, name, index, message);
		step.gameObject.AddComponent<T>();
		return Inspector.Set(step, ("pauseNeeded", false), ("endTime", 0.5f), ("progressBarPosition", new Vector2(0.5f, 0.8f)));
	}

	/// <summary>
	/// Shows the swipe hint on the step: a finger gliding from left to right, over and over, with a
	/// trail of three fading points behind it.
	/// </summary>
	private static ProcessTutorialStep SwipeHint(ProcessTutorialStep step)
	{
		AnimationAdder hint = step.gameObject.AddComponent<AnimationAdder>();
		hint.animationToAddPrefabs = new[] { Engine.BuildAsset(() =>
		{
			GameObject root = MapChild(null, "SwipeHint", new Vector2(200f, 100f));
			Transform from = MapChild(root, "From", Vector2.zero).transform, to = MapChild(root, "To", Vector2.zero).transform;
			from.localPosition = new Vector3(-100f, 0f, 0f);
			to.localPosition = new Vector3(100f, 0f, 0f);
			RectTransform finger = GuideImage("Finger", "finger");
			finger.SetParent(root.transform);
			Inspector.Set(finger.gameObject.AddComponent<UIMoveEffect>(), ("moveTime", 1f), ("movePoints", new Transform[] { from, to }));
			// A point of the trail shows while it is wholly inside the hint's area.
			UITrackPoint point = Engine.BuildAsset(() => MapImageObject(null, "TrackPoint", new Vector2(40f, 40f), MapSprite("trail")).AddComponent<UITrackPoint>());
			Inspector.Set(point, ("timeToMove", 0.1f)).gameObject.AddComponent<HideImageByParentRect>();
			Inspector.Set(finger.gameObject.AddComponent<UITrackEffect>(),
				("trackPrefab", point), ("trackPointAmount", 3), ("fingerTouch", finger), ("trackParent", root.transform));
			return root.GetComponent<RectTransform>();
		}) };
		hint.animationSettings = new[] { new AnimationAdder.PositionSettings { xPresentOfScreen = 0.5f, yPresentOfScreen = 0.4f } };
		return step;
	}

	/// <summary>
	/// A step that ends straight on at the first frame its condition holds.
	/// </summary>
	private static EmptyTutorialStep ConditionStep<T>(Tutorial tutorial, string name, int index, string message) where T : MethodCondition
	{
		EmptyTutorialStep step = Inspector.Set(Step<EmptyTutorialStep>(tutorial, name, index, message), ("pauseNeeded", false));
		step.gameObject.AddComponent<T>();
		CompleteStepWithMarkMethodContainer complete = step.gameObject.AddComponent<CompleteStepWithMarkMethodContainer>();
		Inspector.Set(step.gameObject.AddComponent<FireMethodByTime>(), ("methodToFire", complete), ("fireConstantly", true));
		return step;
	}

	private static EmptyTutorialStep BattleStep<T>(Tutorial tutorial, string name, int index, string message) where T : AdditionalEffect
	{
		EmptyTutorialStep step = Inspector.Set(Step<EmptyTutorialStep>(tutorial, name, index, message), ("pauseNeeded", false));
		step.gameObject.AddComponent<T>();
		return step;
	}
}
