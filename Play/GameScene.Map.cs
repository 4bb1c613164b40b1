using System.Collections.Generic;
using StandIn;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The map: the city map's texture, the minimap in the HUD's MiniMap element with its marks, the
/// full map window with its icons, legends and a clickable mark, the arrows over objects in the
/// scene, and what they show: two enemy NPCs in red and a place of interest in yellow.
/// </summary>
public static partial class GameScene
{
	private static void BuildMap(GameObject hud)
	{
		Sprite enemyIcon = MapSprite("icon_enemy");
		Sprite questIcon = MapSprite("icon_quest");
		Sprite cameraIcon = MapSprite("icon_camera");

		Inspector.Set(new GameObject("CityMap").AddComponent<MapTextureHolder>(),
			("_mapTexture", new Texture2D(1024, 1024) { name = "city_map" }), ("_sizeInMeters", 1000f));

		GameObject enemies = new GameObject("Enemies");
		MapEnemy(enemies, "Thug1", new Vector3(20f, 0f, 30f), enemyIcon, true);
		MapEnemy(enemies, "Thug2", new Vector3(-60f, 0f, 40f), enemyIcon, false);

		GameObject place = new GameObject("QuestPlace");
		place.transform.position = new Vector3(100f, 0f, -80f);
		place.AddComponent<MeshRenderer>();
		Inspector.Set(place.AddComponent<IndicateObjOnMap>(),
			("_color", Color.yellow), ("_icon", questIcon), ("_type", GTAObjectType.quest), ("_indicateOnScene", true));

		ArrowAnimation arrow = Engine.BuildAsset(BuildArrow);
		Inspector.Set(new GameObject("MarkOnSceneGenerator").AddComponent<MarkOnSceneGenerator>(), ("_marksPerefubs", new[]
		{
			new MarkOnSceneGenerator.Mark { arrow = arrow, type = GTAObjectType.enemie },
			new MarkOnSceneGenerator.Mark { arrow = arrow, type = GTAObjectType.quest }
		}));

		// The minimap: the map image, as wide as the map in metres and scaled down, which turns and
		// scrolls under the camera, and the marks over it. Tapping it opens the map window.
		GameObject miniMap = hud.transform.Find("MiniMap").gameObject;
		GameObject mapImage = MapChild(miniMap, "MapImage", new Vector2(1000f, 1000f));
		mapImage.transform.localScale = Vector3.one * 0.2f;
		mapImage.AddComponent<RawImage>();
		mapImage.AddComponent<MiniMapSpriteController>();
		Button openMap = mapImage.AddComponent<Button>();
		Inspector.Set(MapChild(miniMap, "Marks", new Vector2(200f, 200f)).AddComponent<MiniMapMarksController>(),
			("_baseMiniMapMark", Engine.BuildAsset(() => MapImageObject(null, "MiniMapMark", new Vector2(20f, 20f), enemyIcon).AddComponent<MiniMapMark>().transform)));

		GameObject window = MapChild(hud, "MapWindow", new Vector2(800f, 600f));
		window.AddComponent<Image>();
		UnityEventTools.AddPersistentListener(openMap.onClick, () => window.SetActive(true));
		UnityEventTools.AddPersistentListener(MapImageObject(window, "CloseButton", new Vector2(60f, 60f), null).AddComponent<Button>().onClick,
			() => window.SetActive(false));

		GameObject legends = MapChild(window, "Legends", new Vector2(200f, 600f));
		Inspector.Set(legends.AddComponent<LegendsInitializator>(),
			("_ligendPrefub", Engine.BuildAsset(BuildMapLegend)),
			("_legendsByIcons", new List<LegendsInitializator.LegendByIcon>
			{
				new LegendsInitializator.LegendByIcon { icon = enemyIcon, legend = "map_legend_enemy" },
				new LegendsInitializator.LegendByIcon { icon = questIcon, legend = "map_legend_quest" },
				new LegendsInitializator.LegendByIcon { icon = cameraIcon, legend = "map_legend_you" }
			}));

		GameObject map = MapChild(window, "Map", new Vector2(1000f, 1000f));
		map.transform.localScale = Vector3.one * 0.5f;
		map.AddComponent<RawImage>();
		Inspector.Set(map.AddComponent<MapIntializator>(),
			("_iconPrefub", Engine.BuildAsset(() => MapImageObject(null, "MapIcon", new Vector2(20f, 20f), cameraIcon).transform)),
			("_sendMessegeOnInitComplite", legends.transform));
		GameObject placeMark = MapImageObject(map, "QuestPlaceMark", new Vector2(40f, 40f), questIcon);
		placeMark.AddComponent<Button>();
		// The mark's animation goes on from where it was each time the map opens again.
		placeMark.AddComponent<AnimationForceToNotResetAfterDisabling>();
		Inspector.Set(placeMark.AddComponent<UniversalMapMarks>(), ("_target", place));
		window.SetActive(false);

		// What a tutorial step would hold to point at the place's mark once the map shows it.
		Inspector.Set(new GameObject("MapMarkFinder").AddComponent<FindMapMark>(), ("markType", GTAObjectType.quest));
	}

	/// <summary>
	/// An enemy NPC that the map shows in red; its death (health down to 0) takes it out of the
	/// scene.
	/// </summary>
	private static void MapEnemy(GameObject parent, string name, Vector3 position, Sprite icon, bool indicateOnScene)
	{
		Transform enemy = Object.Instantiate(NpcPrefab(name, CharacterFraction.Enemy), position, Quaternion.identity, parent.transform);
		enemy.name = name;
		Inspector.Set(enemy.gameObject.AddComponent<IndicateObjOnMap>(),
			("_color", Color.red), ("_icon", icon), ("_indicateOnScene", indicateOnScene));
	}

	private static ArrowAnimation BuildArrow()
	{
		GameObject arrow = new GameObject("Arrow");
		arrow.AddComponent<MeshRenderer>();
		return Inspector.Set(arrow.AddComponent<ArrowAnimation>(), ("height", 2.5f));
	}

	/// <summary>
	/// One legend row: its background, the icon (the second Image) and the text.
	/// </summary>
	private static Transform BuildMapLegend()
	{
		GameObject legend = MapImageObject(null, "Legend", new Vector2(200f, 140f), null);
		MapImageObject(legend, "Icon", new Vector2(40f, 40f), null);
		MapChild(legend, "Text", new Vector2(140f, 40f)).AddComponent<Text>();
		return legend.transform;
	}

	private static GameObject MapChild(GameObject parent, string name, Vector2 size)
	{
		GameObject child = new GameObject(name, typeof(RectTransform));
		if (parent != null)
		{
			child.transform.SetParent(parent.transform);
		}
		child.GetComponent<RectTransform>().sizeDelta = size;
		return child;
	}

	private static GameObject MapImageObject(GameObject parent, string name, Vector2 size, Sprite sprite)
	{
		GameObject child = MapChild(parent, name, size);
		child.AddComponent<Image>().sprite = sprite;
		return child;
	}

	private static Sprite MapSprite(string name)
	{
		Sprite sprite = Sprite.Create(new Texture2D(64, 64), new Rect(0f, 0f, 64f, 64f), new Vector2(0.5f, 0.5f));
		sprite.name = name;
		return sprite;
	}
}
