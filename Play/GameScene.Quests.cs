using System.Collections.Generic;
using CinemaDirector;
using StandIn;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The story quests: the quest button with its timer, the briefing and victory windows, the XP
/// counter, the NPC catalogue, the target arrow, the non-story quests' texts, and the story of two
/// episodes. The first, begun at the story's place, plays a cutscene, then asks to beat three thugs in
/// 60 seconds; the second follows by itself and asks to beat their boss, which the episode's props
/// react to.
/// </summary>
public static partial class GameScene
{
	private static void BuildQuests(GameObject hud)
	{
		HudElement(hud, "XP", UIElement.charHoodXP);
		GameObject questButton = HudElement(hud, "QuestButton", UIElement.questButton);
		Text questLabel = MapChild(questButton, "Text", new Vector2(200f, 40f)).AddComponent<Text>();
		Text timer = MapChild(questButton, "Timer", new Vector2(200f, 40f)).AddComponent<Text>();
		StoryQuestUI storyQuestUI = Inspector.Set(new GameObject("StoryQuestUI").AddComponent<StoryQuestUI>(),
			("_prefabPanel", Engine.BuildAsset(() => QuestWindow("StoryQuestPanel", false))),
			("_prefabVictoryPanel", Engine.BuildAsset(() => QuestWindow("StoryQuestVictoryPanel", true))),
			("_textButtonQuest", questLabel), ("_textTimer", timer));
		UnityEventTools.AddPersistentListener(questButton.AddComponent<Button>().onClick, storyQuestUI.ShowStoryQuestPanelWhithout);
		// Hidden until the first briefing shows it.
		questButton.SetActive(false);

		GameObject eventQuestUI = MapChild(null, "EventQuestUI", new Vector2(400f, 100f));
		eventQuestUI.AddComponent<Canvas>();
		Inspector.Set(eventQuestUI.AddComponent<EventQuestUI>(), ("_text", MapChild(eventQuestUI, "Text", new Vector2(400f, 100f)).AddComponent<Text>()));

		GameObject joinArrow = new GameObject("JoinArrow");
		Inspector.Set(joinArrow.AddComponent<JoinArrow>(), ("_arrow", joinArrow.AddComponent<MeshRenderer>()));

		Inspector.Set(new GameObject("NpcAsset").AddComponent<NpcAsset>(), ("_npcs", new List<NpcAsset.Npc>
		{
			new NpcAsset.Npc { npcType = NpcTypes.NpcType.enemies, prefab = NpcPrefab("Thug", CharacterFraction.Enemy) },
			new NpcAsset.Npc { npcType = NpcTypes.NpcType.bosses, prefab = NpcPrefab("ThugBoss", CharacterFraction.Enemy) }
		}));

		Sprite senpai = MapSprite("senpai");

		Cutscene cutscene = Engine.BuildAsset(() => Inspector.Set(new GameObject("EpisodeCutscene").AddComponent<Cutscene>(), ("duration", 3f)));
		EQI_CutscenePlayer cutsceneItem = Engine.BuildAsset(() => Inspector.Set(new GameObject("CutsceneItem").AddComponent<EQI_CutscenePlayer>(), ("_cutscenePrefab", cutscene)));
		EQI_KillEnemy thugsItem = Engine.BuildAsset(() => KillItem("KillThugsItem", 60f, senpai, "quest_thugs",
			new EnemyItem { count = 3, isRandom = true, npcType = NpcTypes.NpcType.enemies }));
		EventQuestBase episode1 = Episode("Episode1", new Vector3(20f, 0f, -15f), false, 200, 100, cutsceneItem, thugsItem);
		Inspector.Set(episode1, ("_rewardQuestEssence", new List<RewardQuest>
		{
			new RewardQuest { essenceType = StoryQuestDialogWindow.EssenceType.SmallHealth, count = 2 },
			new RewardQuest { essenceType = StoryQuestDialogWindow.EssenceType.BigEnergy, count = 1 }
		}));

		// The second episode: its boss, the barricade that its end takes down, and the hostage who
		// waits from its start to the story's end (or from the cutscene event SwitchCity).
		EQI_KillEnemy bossItem = Engine.BuildAsset(() => KillItem("KillBossItem", 0f, senpai, "quest_boss",
			new EnemyItem { count = 1, isRandom = false, keyName = "ThugBoss" }));
		EventQuestBase episode2 = Episode("Episode2", new Vector3(-40f, 0f, 60f), true, 300, 150, bossItem);
		GameObject barricade = new GameObject("Barricade");
		barricade.transform.position = new Vector3(-40f, 0f, 50f);
		barricade.AddComponent<MeshRenderer>();
		GameObject barricadeActivator = new GameObject("BarricadeActivator");
		barricadeActivator.transform.SetParent(episode2.transform);
		StoryQuestEpisodeStepActivator activator = Inspector.Set(barricadeActivator.AddComponent<StoryQuestEpisodeStepActivator>(),
			("_numberQuestForActivation", -1), ("_numberQuestForDisactivation", 1), ("_gameObjects", new List<GameObject> { barricade }));
		Inspector.Set(episode2.gameObject.AddComponent<StoryQuestEpisodeController>(),
			("_episodeTypesEnums", new[] { StoryQuestEpisodeActionPart.EpisodeTypeEnum.Panic }),
			("_objectsInEpisode", new List<StoryQuestEpisodeStepActivator> { activator }));

		GameObject hostage = Engine.BuildAsset(() =>
		{
			GameObject h = new GameObject("Hostage");
			h.AddComponent<MeshRenderer>();
			return h;
		});
		GameObject props = new GameObject("Episode2Props");
		props.transform.position = new Vector3(-45f, 0f, 55f);
		Inspector.Set(props.AddComponent<ActivateObjectByEventQuestSystemProgress>(),
			("_episodeToShow", 1), ("_subQuestToShow", 0), ("_episodeToHide", 2), ("_subQuestToHide", 0), ("_objectPrefub", hostage));
		Inspector.Set(props.AddComponent<AdapterActivatorObjectAndCutsceneController>(), ("_episodeAnalog", 1), ("_questAnalog", 0));

		// The third episode: the bomb to defuse (Play/GameScene.Bomb.cs).
		EventQuestBase episode3 = Episode("Episode3", new Vector3(0f, 0f, -10f), true, 150, 100, BuildBombItem(senpai));

		EventQuestSystem story = Inspector.Set(new GameObject("EventQuestSystem").AddComponent<EventQuestSystem>(), ("_storyQuests", new[] { episode1, episode2, episode3 }));

		// The story begins when the hero comes to its place, behind him at the start.
		GameObject storyStart = new GameObject("StoryStart");
		storyStart.transform.position = new Vector3(0f, 0f, -15f);
		storyStart.AddComponent<MeshRenderer>();
		Inspector.Set(storyStart.AddComponent<SphereCollider>(), ("m_IsTrigger", true), ("m_Radius", 1.5f));
		OnTriggerEnterSender sender = Inspector.Set(storyStart.AddComponent<OnTriggerEnterSender>(), ("_countSender", 1f));
		UnityEventTools.AddPersistentListener(sender.onEnter, hero => story.StartStoryQuest());
		// The first episode's start takes the story's start away.
		Inspector.Set(episode1.gameObject.AddComponent<DestroyGameObjectEffect>(), ("objectToDestroy", storyStart));
	}

	/// <summary>
	/// An episode: its chain of items, started at its place, with its story info and its rewards; kept
	/// inactive until the story reaches it.
	/// </summary>
	private static EventQuestBase Episode(string name, Vector3 position, bool autostart, int gold, int xp, params EventQuestItem[] items)
	{
		GameObject episode = new GameObject(name);
		episode.transform.position = position;
		episode.AddComponent<StoryQuestInfo>();
		EventQuestBase quest = Inspector.Set(episode.AddComponent<EventQuestBase>(),
			("_autostart", autostart), ("_eventQuestItemList", items), ("_rewardGold", gold), ("_rewardXP", xp));
		episode.SetActive(false);
		return quest;
	}

	/// <summary>
	/// A kill item: its enemies, its objective with the time limit (0 for none), and the briefing's
	/// texts (localization keys KEY_name, KEY_description and KEY_senpai), from the mentor.
	/// </summary>
	private static EQI_KillEnemy KillItem(string name, float time, Sprite senpai, string key, EnemyItem enemies)
	{
		GameObject item = new GameObject(name);
		BaseQuest objective = item.AddComponent<BaseQuest>();
		objective.time = time;
		Inspector.Set(item.AddComponent<EQI_BaseQuestAdapter>(),
			("_baseQuestForAdapter", objective), ("_senpaiGiveQuest", true), ("_senpaiAvatar", senpai),
			("_nameText", key + "_name"), ("_descriptionText", key + "_description"), ("_descriptionFromSenpaiText", key + "_senpai"),
			("_timeoutAfterQuest", 1f));
		return Inspector.Set(item.AddComponent<EQI_KillEnemy>(),
			("_enemies", new List<EnemyItem> { enemies }), ("_OnSpawnAllEnemies", new UnityEvent()));
	}

	/// <summary>
	/// The briefing window (name, description, the mentor's picture and the accept button), or the
	/// victory window (XP, gold, the two potions behind a blocker until a video, the video button and
	/// the collect button).
	/// </summary>
	private static StoryQuestDialogWindow QuestWindow(string name, bool victory)
	{
		GameObject root = MapImageObject(null, name, new Vector2(600f, 400f), null);
		StoryQuestDialogWindow window = root.AddComponent<StoryQuestDialogWindow>();
		Button close;
		if (!victory)
		{
			Inspector.Set(window,
				("_textNameQuest", QuestText(root, "Name", string.Empty)),
				("_textDescriptionQuest", QuestText(root, "Description", string.Empty)),
				("_actor", MapImageObject(root, "Actor", new Vector2(100f, 100f), null).GetComponent<Image>()));
			close = MapImageObject(root, "AcceptButton", new Vector2(200f, 60f), null).AddComponent<Button>();
			window._textAcceptButton = QuestText(close.gameObject, "Text", "Accept");
		}
		else
		{
			QuestText(root, "Title", "Victory!");
			Image firstIcon = MapImageObject(root, "FirstEssence", new Vector2(60f, 60f), null).GetComponent<Image>();
			Image secondIcon = MapImageObject(root, "SecondEssence", new Vector2(60f, 60f), null).GetComponent<Image>();
			Button ads = MapImageObject(root, "AdsButton", new Vector2(200f, 60f), null).AddComponent<Button>();
			QuestText(ads.gameObject, "Text", "Watch video for the potions");
			UnityEventTools.AddPersistentListener(ads.onClick, window.AdsButtonClick);
			Inspector.Set(window,
				("_textXP", QuestText(root, "XP", "0")), ("_textGold", QuestText(root, "Gold", "0")),
				("_iconFirstEssence", firstIcon), ("_textCountFirstEssence", QuestText(firstIcon.gameObject, "Count", string.Empty)),
				("_iconSecondEssence", secondIcon), ("_textCountSecondEssence", QuestText(secondIcon.gameObject, "Count", string.Empty)),
				("_spriteSmallEnergy", MapSprite("energy_small")), ("_spriteBigEnergy", MapSprite("energy_big")),
				("_spriteSmallHealth", MapSprite("health_small")), ("_spriteBigHealth", MapSprite("health_big")),
				("_blocker", MapImageObject(root, "Blocker", new Vector2(200f, 80f), null).GetComponent<RectTransform>()),
				("_adsButton", ads));
			close = MapImageObject(root, "CollectButton", new Vector2(200f, 60f), null).AddComponent<Button>();
			QuestText(close.gameObject, "Text", "Collect");
		}
		UnityEventTools.AddPersistentListener(close.onClick, window.OnCloseWindow);
		// The button also hides its window at once: the window, which goes at the end of the frame,
		// would otherwise pause the game again from its Update in that frame.
		UnityEventTools.AddBoolPersistentListener(close.onClick, root.SetActive, false);
		return window;
	}

	private static Text QuestText(GameObject parent, string name, string text)
	{
		Text label = MapChild(parent, name, new Vector2(200f, 40f)).AddComponent<Text>();
		label.text = text;
		return label;
	}
}
