using StandIn;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Levels and stages: the game's progress with two levels of two stages each, one after the other
/// along the street, whose stages spawn their enemies through the characters' manager and open the
/// way on to the next stage; the HUD's score, continues, lives and health bar, and its button to the
/// levels; the windows of the game menu (select level, the continues, the end of the game) and the
/// end-of-level window; the end-game controller.
/// </summary>
public static partial class GameScene
{
	private static void BuildLevels(GameObject hud)
	{
		GameMenu menu = Object.FindObjectOfType<GameMenu>();
		Inspector.Set(GameObject.FindGameObjectWithTag("Player").GetComponent<CharLife>(), ("_continues", 2));

		ManagerCharacters characters = new GameObject("ManagerCharacters").AddComponent<ManagerCharacters>();
		Inspector.Set(characters, ("_characters", new[]
		{
			new ManagerCharacters.DataCharacter { characterType = CharacterType.enemy, spawnPoint = LevelEnemySpawnPoint() },
			new ManagerCharacters.DataCharacter { characterType = CharacterType.boss, spawnPoint = BossSpawnPoint() }
		}));

		GameObject levels = new GameObject("Levels");
		ManagerGameProgress.ManagerGameProgress progress = levels.AddComponent<ManagerGameProgress.ManagerGameProgress>();
		for (int level = 0; level < 2; level++)
		{
			GameObject levelObject = LevelChild(levels, "Level" + (level + 1), Vector3.zero);
			for (int stage = 0; stage < 2; stage++)
			{
				BuildStage(levelObject, "Stage" + (stage + 1), new Vector3(-40f, 0f, 40f + 15f * (2 * level + stage)), characters);
			}
			levelObject.SetActive(false);
		}

		// The end-of-level window's panel opens when the progress moves on to the next level.
		GameObject endLevel = LevelChild(hud, "WindowEndLevel", Vector3.zero);
		GameObject endLevelPanel = LevelChild(endLevel, "Window", Vector3.zero);
		endLevelPanel.AddComponent<Image>();
		WindowEndLevel windowEndLevel = endLevel.AddComponent<WindowEndLevel>();
		windowEndLevel._managerGameProgress = progress;
		Inspector.Set(windowEndLevel, ("_textLevelComplete", LevelText(endLevelPanel, "Text", string.Empty)), ("_goWindow", endLevelPanel));
		UnityEventTools.AddPersistentListener(LevelButton(endLevelPanel, "NextButton", "Next").onClick, windowEndLevel.OnButtonNextLevelClick);
		endLevelPanel.SetActive(false);

		UnityEvent endOfGame = new UnityEvent();
		UnityEventTools.AddPersistentListener(endOfGame, menu.OpenEndGame);
		Inspector.Set(progress, ("_windowEndLevel", windowEndLevel), ("_gameMenu", menu), ("OnEndGame", endOfGame),
			("onEventChangeLevel", new ManagerGameProgress.ManagerGameProgress.EventChangeLevel()),
			("OnChangeTopScore", new ManagerGameProgress.ManagerGameProgress.EventScore()),
			("OnChangeLastScore", new ManagerGameProgress.ManagerGameProgress.EventScore()));
		UnityEventTools.AddPersistentListener(progress.onEventChangeLevel, windowEndLevel.NewLevel);
		UnityEventTools.AddBoolPersistentListener(progress.onEventChangeLevel, endLevelPanel.SetActive, true);

		Inspector.Set(LevelText(hud, "Score", string.Empty).gameObject.AddComponent<Character.ScoreHUD>(),
			("scoreType", Character.ScoreHUD.ScoreType.LastScore), ("_idScoreLanguageString", "Score:"));
		LevelText(hud, "TopScore", string.Empty).gameObject.AddComponent<Character.ScoreHUD>();

		Button continues = LevelButton(hud, "Continues", null);
		Image plus = LevelChild(continues.gameObject, "Plus", Vector3.zero).AddComponent<Image>();
		plus.sprite = LevelSprite("plus");
		Character.ContinuesHUD continuesHud = continues.gameObject.AddComponent<Character.ContinuesHUD>();
		Inspector.Set(continuesHud, ("_plus", plus), ("_continues", LevelText(continues.gameObject, "Count", string.Empty)));
		UnityEventTools.AddPersistentListener(continues.onClick, continuesHud.OnClickADS);

		GameObject lives = LevelChild(hud, "Lives", Vector3.zero);
		for (int i = 1; i <= 3; i++)
		{
			LevelChild(lives, "Life" + i, Vector3.zero).AddComponent<Image>().sprite = LevelSprite("heart");
		}
		lives.AddComponent<Character.UpHUD>();

		GameObject health = LevelChild(hud, "HealthSlider", Vector3.zero);
		health.AddComponent<Slider>();
		health.AddComponent<SliderHealth>()._isPlayer = true;

		UnityEventTools.AddPersistentListener(LevelButton(hud, "LevelsButton", "Levels").onClick, menu.OpenLevels);

		// The select-level window: one button a level, which loads it; the saved level unlocks them.
		GameObject selectLevel = LevelWindow(menu, "WindowSelectLevel");
		GameObject buttons = LevelChild(selectLevel, "Buttons", Vector3.zero);
		for (int level = 0; level < 2; level++)
		{
			UnityEventTools.AddIntPersistentListener(LevelButton(buttons, "Level" + (level + 1), "Level " + (level + 1)).onClick, progress.LoadLevel, level);
		}
		Inspector.Set(selectLevel.AddComponent<WindowSelectLevel>(), ("_panelButtons", buttons.transform));
		UnityEventTools.AddPersistentListener(LevelButton(selectLevel, "BackButton", "Back").onClick, menu.OnBack);

		// The continues window, when the hero dies with continues left: play on for a continue, a
		// video for one, or give up.
		GameObject continuesWindow = LevelWindow(menu, "WindowContinues");
		LevelText(continuesWindow, "Text", "You are down! Play on for one continue?");
		WindowMessageNextStage playOn = continuesWindow.AddComponent<WindowMessageNextStage>();
		WindowGetContinues getContinues = continuesWindow.AddComponent<WindowGetContinues>();
		UnityEventTools.AddPersistentListener(LevelButton(continuesWindow, "PlayButton", "Play").onClick, playOn.OnClickPlay);
		UnityEventTools.AddPersistentListener(LevelButton(continuesWindow, "VideoButton", "Watch a video").onClick, getContinues.OnClickButtonAccept);
		UnityEventTools.AddPersistentListener(LevelButton(continuesWindow, "DiscardButton", "Give up").onClick, playOn.OnClickDiscard);

		// The end of the game: after the last level, or when the hero dies with no continue left.
		GameObject endGame = LevelWindow(menu, "WindowEndGame");
		LevelText(endGame, "Text", "The end");
		GameObject endlessGameMode = new GameObject("EndlessGameMode");
		endlessGameMode.SetActive(false);
		WindowEndGame windowEndGame = endGame.AddComponent<WindowEndGame>();
		windowEndGame.endlessGameMode = endlessGameMode;
		UnityEventTools.AddPersistentListener(LevelButton(endGame, "ContinueButton", "Continue").onClick, windowEndGame.OnButtonClickContinueGame);
		UnityEventTools.AddPersistentListener(LevelButton(endGame, "NewGameButton", "New game").onClick, windowEndGame.OnButtonClickNewGame);

		Inspector.Set(menu, ("levelsWindow", selectLevel), ("continuesWindow", continuesWindow), ("endGameWindow", endGame));

		// The end of the game's point, and the city's traffic, which it switches on.
		GameObject endGamePoint = new GameObject("EndGamePoint");
		Inspector.Set(new GameObject("EndGameController").AddComponent<EndGameController>(), ("endGamePoint", endGamePoint), ("Traffic", new GameObject("Traffic")));
	}

	/// <summary>
	/// A stage, closed, with its enemies and its way on: the PointNextStage trigger, closed, ahead of it.
	/// </summary>
	private static void BuildStage(GameObject level, string name, Vector3 position, ManagerCharacters characters)
	{
		GameObject stage = LevelChild(level, name, position);
		stage.SetActive(false);
		stage.AddComponent<StageGizmo>();
		Inspector.Set(stage.AddComponent<ManagerGameProgress.Stage>(), ("_managerCharacters", characters), ("prefabs", new GameObject[0]),
			("levelData", new[] { new ManagerGameProgress.Stage.Data { characterType = CharacterType.enemy, count = 2 } }));
		GameObject trigger = LevelChild(stage, "PointNextStage", new Vector3(0f, 0f, 8f));
		Inspector.Set(trigger.AddComponent<BoxCollider>(), ("m_IsTrigger", true), ("m_Center", new Vector3(0f, 1f, 0f)), ("m_Size", new Vector3(6f, 2f, 2f)));
		trigger.AddComponent<ManagerGameProgress.StageTrigger>();
		trigger.SetActive(false);
	}

	/// <summary>
	/// The prefab of an enemy's spawn point, whose NPC is a gangster of the enemy fraction.
	/// </summary>
	private static GameObject LevelEnemySpawnPoint()
	{
		Transform gangster = NpcPrefab("Gangster", CharacterFraction.Enemy);
		return Engine.BuildAsset(() =>
		{
			GameObject point = new GameObject("EnemySpawnPoint");
			Inspector.Set(point.AddComponent<SpawnPointNPCAsset>(), ("_npcPrefab", gangster)).Npc_Type = NpcTypes.NpcType.enemies;
			return point;
		});
	}

	/// <summary>
	/// A window of the game menu, closed.
	/// </summary>
	private static GameObject LevelWindow(GameMenu menu, string name)
	{
		GameObject window = LevelChild(menu.gameObject, name, Vector3.zero);
		window.AddComponent<Image>();
		window.SetActive(false);
		return window;
	}

	private static GameObject LevelChild(GameObject parent, string name, Vector3 localPosition)
	{
		GameObject child = parent.transform is RectTransform ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
		child.transform.SetParent(parent.transform);
		child.transform.localPosition = localPosition;
		return child;
	}

	private static Text LevelText(GameObject parent, string name, string text)
	{
		Text textBox = LevelChild(parent, name, Vector3.zero).AddComponent<Text>();
		textBox.text = text;
		return textBox;
	}

	/// <summary>
	/// A button, with its label when it has one.
	/// </summary>
	private static Button LevelButton(GameObject parent, string name, string label)
	{
		GameObject button = LevelChild(parent, name, Vector3.zero);
		button.AddComponent<Image>();
		if (label != null)
		{
			LevelText(button, "Text", label);
		}
		return button.AddComponent<Button>();
	}

	private static Sprite LevelSprite(string name)
	{
		Sprite sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0f, 0f, 1f, 1f), Vector2.zero);
		sprite.name = name;
		return sprite;
	}
}
