/*
 * Builds the scene's shared services and small HUD windows. The managers object gets the player
 * state and flying-icon manager, and the HUD's manager gets two layouts. Sound objects are built
 * from silent placeholder clips. Each window or switcher is created inactive and wired through
 * persistent listeners, so that a HUD button switches it on and, for settings, a close button
 * switches it off. The local helpers parent every new UI object under a RectTransform and give
 * each button an Image.
 */
using System;
using System.Collections.Generic;
using StandIn;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

/// <summary>
/// The scene's services and small UI parts: the player state and the HUD's layouts, the flying
/// icons, the sound player with the sound and music sources, the level's start sound, the screen
/// fade, the gold counter, the map button with the minimap, the no-internet window and the settings
/// window.
/// </summary>
public static partial class GameScene
{
	/// <summary>
	/// The HUD must already carry a GTAUIManager, because the layouts step fetches that component
	/// rather than adding one.
	/// </summary>
	private static void BuildServices(GameObject managers, GameObject hud)
	{
		managers.AddComponent<PlayerState>();
		managers.AddComponent<UIParticlesManager>();

		// The character layout is every UIElement value except the two market ones, so a new enum
		// value joins this layout unless it is removed here.
		List<UIElement> characterHud = new List<UIElement>((UIElement[])Enum.GetValues(typeof(UIElement)));
		characterHud.Remove(UIElement.marketHoodAvatar);
		characterHud.Remove(UIElement.marketHoodGold);
		Inspector.Set(hud.GetComponent<GTAUIManager>(), ("layouts", new List<GTAUIManager.PanelLayout>
		{
			new GTAUIManager.PanelLayout { state = UIPanelState.character, elements = characterHud },
			new GTAUIManager.PanelLayout { state = UIPanelState.mapWindow, elements = new List<UIElement> { UIElement.charHoodGold } }
		}));

		// Both looping sources are children of SoundPlayer, and the SoundPlayer component holds
		// references to them.
		GameObject soundPlayer = new GameObject("SoundPlayer");
		Inspector.Set(soundPlayer.AddComponent<SoundPlayer>(),
			("soundSource", Source(soundPlayer, "Sound", Clip("ambience", 20f))),
			("musicSource", Source(soundPlayer, "Music", Clip("music", 60f))));

		// The start sound's object is built as an asset and handed to the effect as its prefab,
		// not placed in the scene.
		PlaySoundObject soundObject = Engine.BuildAsset(() => new GameObject("StartSound").AddComponent<PlaySoundObject>());
		Inspector.Set(new GameObject("LevelStartSound").AddComponent<PlaySoundEffect>(),
			("soundObjectPrefab", soundObject), ("sound", Clip("level_start", 3f)));

		GameObject screenFade = new GameObject("ScreenFade", typeof(RectTransform));
		Child(screenFade, "Image").AddComponent<Image>().color = Color.black;
		// The fade and its child image both start black.
		screenFade.AddComponent<Fade>().startColor = Color.black;

		GameObject gold = HudElement(hud, "Gold", UIElement.charHoodGold);
		Inspector.Set(gold.AddComponent<ShowMoney>(), ("_moneyText", Child(gold, "Text").AddComponent<Text>()));

		HudElement(hud, "MiniMap", UIElement.MiniMapImage);
		GameObject mapSwitcher = Child(hud, "MapSwitcher");
		// The switcher is set up with a one-second timer and starts inactive; only the map
		// button's listener switches it on.
		Inspector.Set(mapSwitcher.AddComponent<GameObjectDisableEnableTestRemoveIfFindThis>(), ("timer", 1f));
		mapSwitcher.SetActive(false);
		// The editor's bool argument: the button activates the switcher.
		UnityEventTools.AddPersistentListener(ButtonChild(hud, "MapButton").onClick, () => mapSwitcher.SetActive(true));

		GameObject noInternet = Child(hud, "NoInternetWindow");
		GameObject window = Child(noInternet, "Window");
		window.AddComponent<Image>();
		Child(window, "Text").AddComponent<Text>().text = "No internet connection";
		Inspector.Set(noInternet.AddComponent<NoInternetWindow>(),
			("window", window), ("retryButton", ButtonChild(window, "RetryButton")), ("closeButton", ButtonChild(window, "CloseButton")));
		// Only the inner window is hidden, so NoInternetWindow stays active on the outer object
		// and holds references to the window and its two buttons.
		window.SetActive(false);

		GameObject settings = Child(hud, "SettingsWindow");
		settings.AddComponent<Image>();
		settings.AddComponent<VerticalLayoutGroup>();
		settings.AddComponent<ContentSizeFitter>();
		settings.AddComponent<ToggleGroup>();
		settings.AddComponent<Accordion>();
		GameObject scrollbar = Child(settings, "Scrollbar");
		scrollbar.AddComponent<Image>();
		ScrollBarAutoHide autoHide = scrollbar.AddComponent<ScrollBarAutoHide>();
		// The list scrolls; its scroll view's value change shows the scrollbar, as the inspector wires it.
		UnityEventTools.AddPersistentListener(settings.AddComponent<ScrollRect>().onValueChanged, position => autoHide.OnValueChange());
		Button addPotions = ButtonChild(settings, "AddPotionsButton");
		UnityEventTools.AddPersistentListener(addPotions.onClick, addPotions.gameObject.AddComponent<AddProb>().AddProbirk);
		UnityEventTools.AddPersistentListener(ButtonChild(settings, "CloseButton").onClick, () => settings.SetActive(false));
		// The settings window starts hidden; its own close button and the HUD's settings button
		// toggle it.
		settings.SetActive(false);
		UnityEventTools.AddPersistentListener(ButtonChild(hud, "SettingsButton").onClick, () => settings.SetActive(true));

		static AudioClip Clip(string name, float seconds)
		{
			// This is a mono clip at 44100 Hz whose length in samples is the seconds times the
			// rate. For example, 20 seconds of ambience gives 882,000 samples, and the 3-second
			// start sound gives 132,300.
			return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
		}

		// A looping source that plays its clip from the start.
		static AudioSource Source(GameObject parent, string name, AudioClip clip)
		{
			AudioSource source = Child(parent, name).AddComponent<AudioSource>();
			source.clip = clip;
			source.loop = true;
			return source;
		}

		static GameObject Child(GameObject parent, string name)
		{
			// Each child gets a RectTransform so that UI layout components work on it.
			GameObject child = new GameObject(name, typeof(RectTransform));
			child.transform.SetParent(parent.transform);
			return child;
		}

		static Button ButtonChild(GameObject parent, string name)
		{
			GameObject button = Child(parent, name);
			// The Image gives the button a graphic to draw and to receive taps on.
			button.AddComponent<Image>();
			return button.AddComponent<Button>();
		}
	}
}
