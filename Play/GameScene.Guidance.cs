using System.Collections.Generic;
using FirstExperienceController;
using StandIn;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The tutorial's guidance tour, which the side step's Guide button opens (additional1): steps 10 to
/// 17 show the guidance effects on the HUD and in the world, and the last leads on to the mascot
/// (step 3).
/// </summary>
public static partial class GameScene
{
	private static AddUIMarker enemyMarker;
	private static AddTargetArrowAdditionalEffect enemyArrow;

	/// <summary>
	/// Steps 10 to 17: the HUD (a title by the gold, the avatar highlighted and allotted, the minimap
	/// and the joystick hidden, the overlay's sort order raised), the enemy (a marker and an arrow),
	/// the map (a finger on the quest place's mark, whose tap ends the step), the targets (an
	/// animation, an animation on the minimap and a panel between the avatar and the gold), the
	/// messages (the text bar moved, the low-health message switched in), the avatar (its listeners
	/// replaced by the step's end),
	/// the timer (a progress bar; the step ends itself after 3 seconds), and the fight (the hero
	/// healed, the super attack disabled). A tap on the screen ends the others.
	/// </summary>
	private static List<TutorialStep> GuidanceSteps(Tutorial tutorial, TutorialStep side)
	{
		GameObject guideButton = new GameObject("GuideButton", typeof(RectTransform));
		guideButton.transform.SetParent(side.transform);
		guideButton.AddComponent<Image>();
		CompleteStepWithMarkMethodContainer toGuidance = guideButton.AddComponent<CompleteStepWithMarkMethodContainer>();
		Inspector.Set(toGuidance, ("doneMark", TutorialStepEndingMark.additional1));
		UnityEventTools.AddPersistentListener(guideButton.AddComponent<Button>().onClick, toGuidance.FireMethod);

		EmptyTutorialStep hud = GuideStep(tutorial, "HudStep", 10, "guide_hud", true);
		Inspector.Set(hud.gameObject.AddComponent<TitleAdder>(),
			("elementsToAddTitle", new[] { UIElement.charHoodGold }),
			("titleSettings", new[] { new TitleAdder.TitleSettings { inside = TitlePosition.lower, titleText = "guide_title_gold" } }));
		Inspector.Set(hud.gameObject.AddComponent<UIElementHighlighter>(),
			("allot", true), ("uiElementsToHighLight", new[] { UIElement.charAvatar }), ("color", Color.yellow), ("outlineOffset", 3), ("frequency", 2f));
		Inspector.Set(hud.gameObject.AddComponent<ButtonHiderShortTutorial>(),
			("elementsToHide", new List<UIElement> { UIElement.MiniMapImage, UIElement.joystick }));
		hud.gameObject.AddComponent<ChangeUISortOrder>();

		EmptyTutorialStep enemy = GuideStep(tutorial, "EnemyStep", 11, "guide_enemy", false);
		enemyMarker = Inspector.Set(enemy.gameObject.AddComponent<AddUIMarker>(),
			("color", UIMarker.UITargerMarkerColor.red), ("showTime", 0.5f));
		enemyArrow = Inspector.Set(enemy.gameObject.AddComponent<AddTargetArrowAdditionalEffect>(),
			("firstPassSettings", new TargetArrowSettings { minRange = 2f, maxRange = 10f, appearingTime = 0.5f }),
			("carrierOffset", new Vector3(0f, 2.2f, 0f)));

		EmptyTutorialStep map = Step<EmptyTutorialStep>(tutorial, "MapStep", 12, "guide_map");
		Inspector.Set(map.gameObject.AddComponent<FindMapMark>(), ("markType", GTAObjectType.quest));
		Inspector.Set(map.gameObject.AddComponent<AddFingerToMapMark>(),
			("fingerAnimationPrefab", Engine.BuildAsset(() => GuideImage("Finger", "finger"))),
			("endStepOnPush", true), ("endingMark", TutorialStepEndingMark.straight));

		EmptyTutorialStep targets = GuideStep(tutorial, "TargetsStep", 13, "guide_targets", true);
		AnimationAdder animation = targets.gameObject.AddComponent<AnimationAdder>();
		animation.animationToAddPrefabs = new[] { Engine.BuildAsset(() => GuideImage("TapAnimation", "tap")) };
		animation.animationSettings = new[] { new AnimationAdder.PositionSettings { xPresentOfScreen = 0.5f, yPresentOfScreen = 0.3f } };
		Inspector.Set(targets.gameObject.AddComponent<TargetCustomAnimationAdder>(),
			("buttonToAddAnimation", UIElement.MiniMapImage), ("customAnimationPrefab", Engine.BuildAsset(() => GuideImage("PressAnimation", "press"))));
		Inspector.Set(targets.gameObject.AddComponent<TargetCustomPanelAdder>(),
			("panelPrefab", Engine.BuildAsset(BuildGuidePanel)), ("targets", new[] { UIElement.charAvatar, UIElement.charHoodGold }));

		EmptyTutorialStep messages = GuideStep(tutorial, "MessagesStep", 14, "guide_messages", true);
		Inspector.Set(messages.gameObject.AddComponent<MoveTextBarEffect>(), ("newTextBarPosition", new Vector2(0.5f, 0.9f)));
		Inspector.Set(messages.gameObject.AddComponent<ManyMessagesSwitcher>(),
			("additionalMessages", new[] { "guide_messages", "guide_messages_low" }), ("messageBarPosition", new Vector2(0.5f, 0.9f)));

		EmptyTutorialStep listeners = Step<EmptyTutorialStep>(tutorial, "ListenersStep", 15, "guide_avatar");
		CompleteStepWithMarkMethodContainer listenersDone = listeners.gameObject.AddComponent<CompleteStepWithMarkMethodContainer>();
		Inspector.Set(listeners.gameObject.AddComponent<ButtonChangeListenersEffect>(),
			("changeMode", ChangeMode.replace), ("elementsToChangeListners", new List<UIElement> { UIElement.charAvatar }), ("changingMethodContainer", listenersDone));

		EmptyTutorialStep timed = Step<EmptyTutorialStep>(tutorial, "TimedStep", 16, "guide_timed");
		Inspector.Set(timed, ("pauseNeeded", false));
		Inspector.Set(timed.gameObject.AddComponent<ProgressBarAdder>(),
			("progressBarPosition", new Vector2(0.5f, 0.2f)), ("progressBarSize", new Vector3(2f, 1f, 1f)), ("startingProgress", 0.5f));
		Inspector.Set(timed.gameObject.AddComponent<FireMethodByTime>(),
			("methodToFire", timed.gameObject.AddComponent<CompleteStepWithMarkMethodContainer>()), ("fireTime", 3f));

		EmptyTutorialStep fight = GuideStep(tutorial, "FightStep", 17, "guide_fight", false);
		Inspector.Set(fight.gameObject.AddComponent<HealPlayerEffect>(), ("setHealth", 1f), ("healConstantly", false));
		fight.gameObject.AddComponent<DisableSuperAttack>();

		return new List<TutorialStep> { hud, enemy, map, targets, messages, listeners, timed, fight };
	}

	/// <summary>
	/// Points the enemy step's marker and arrow at the first enemy on the map, and makes the HUD's
	/// avatar a button that opens the character window.
	/// </summary>
	private static void BuildGuidance(GameObject hud)
	{
		Transform enemy = System.Array.Find(Object.FindObjectsOfType<IndicateObjOnMap>(), i => i.name == "Thug1").transform;
		Inspector.Set(enemyMarker, ("target", enemy));
		Inspector.Set(enemyArrow, ("target", enemy));
		GameObject avatar = hud.transform.Find("CharAvatar").gameObject;
		avatar.GetComponent<UIManagebleElement>().type = UIManagebleElementType.Button;
		UnityEventTools.AddPersistentListener(avatar.AddComponent<Button>().onClick, Object.FindObjectOfType<CharacterMenu>().Open);
	}

	/// <summary>
	/// A step that a tap on the screen ends (or a minute going by), paused or not.
	/// </summary>
	private static EmptyTutorialStep GuideStep(Tutorial tutorial, string name, int index, string message, bool pause)
	{
		EmptyTutorialStep step = Step<EmptyTutorialStep>(tutorial, name, index, message);
		Inspector.Set(step, ("pauseNeeded", pause));
		Inspector.Set(step.gameObject.AddComponent<TimerEndStep>(), ("endTime", 60f));
		return step;
	}

	private static RectTransform GuideImage(string name, string sprite)
	{
		GameObject image = new GameObject(name, typeof(RectTransform));
		image.AddComponent<Image>().sprite = MapSprite(sprite);
		return image.GetComponent<RectTransform>();
	}

	/// <summary>
	/// The panel between the avatar and the gold: a background and its text.
	/// </summary>
	private static RectTransform BuildGuidePanel()
	{
		RectTransform panel = GuideImage("GuidePanel", "panel");
		GameObject text = new GameObject("Text", typeof(RectTransform));
		text.transform.SetParent(panel);
		text.AddComponent<Text>().text = "You and your gold";
		return panel;
	}
}
