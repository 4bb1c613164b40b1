/*
 * Checks the minimap, the full map window and the static registry of map entries. Start builds a
 * plain Play, switches off the first tutorial setting and waits half a second. MarkColors reads
 * the minimap marks' colours in hierarchy order, and Arrows counts the arrow animations in the
 * scene. Enemies give red marks and the place of interest a yellow one. Removing an entry, by a
 * death or by disabling its indicator, takes its mark and one arrow away.
 */
using System.Collections.Generic;
using System.Linq;
using FirstExperienceController;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MapTests
{
	private static Play Start()
	{
		Play play = new Play();
		FirstExpirienceController.Instance.tutorialSettings[0].enabled = false;
		play.Run("wait 0.5");
		return play;
	}

	private static List<Color> MarkColors()
	{
		return Host.Find("HUD/MiniMap/Marks").GetComponentsInChildren<MiniMapMark>().Select(m => m.Img.color).ToList();
	}

	private static int Arrows()
	{
		return Object.FindObjectsOfType<ArrowAnimation>().Length;
	}

	[Fact]
	public void MinimapAndMapShowTheIndicatedObjects()
	{
		using (Play play = Start())
		{
			// Two enemies and one place give red, red, yellow in that order, along with two
			// arrows.
			Assert.Equal(new[] { Color.red, Color.red, Color.yellow }, MarkColors());
			Assert.Equal(2, Arrows());
			Assert.Contains("[texture city_map pivot 0.5 0.5]", play.Run("show HUD/MiniMap"));

			// The camera rig, which is not in this code, keeps the camera behind the hero.
			Camera.main.transform.position = new Vector3(100f, 2f, -5f);
			// Moving the camera 100 along x shifts the texture pivot from 0.5 to 0.6, so the
			// minimap follows the camera rather than the hero.
			Assert.Contains("[texture city_map pivot 0.6 0.5]", play.Run("wait 0.1", "show HUD/MiniMap"));

			string shown = play.Run("tap HUD/MiniMap/MapImage", "show HUD/MapWindow");
			// The map window shows four icons and the legends Enemy, Quest and You in that order,
			// and the finder's mark is the quest place mark.
			Assert.Equal(4, Host.Find("HUD/MapWindow/Map").GetComponentsInChildren<Image>().Count(i => i.name == "MapIcon(Clone)"));
			Assert.Equal(new[] { "Enemy", "Quest", "You" }, Host.Find("HUD/MapWindow/Legends").GetComponentsInChildren<Text>().Select(t => t.text));
			Assert.Contains("Map [texture city_map pivot 0.5 0.5]", shown);
			Assert.Same(Host.Find("HUD/MapWindow/Map/QuestPlaceMark").GetComponent<UniversalMapMarks>(), Host.Find("MapMarkFinder").GetComponent<FindMapMark>().Mark);

			// After a tenth of a second, the thug's death leaves one red and one yellow mark and a
			// single arrow.
			Host.Find("Enemies/Thug1").GetComponent<CharLife>().TakeDamage(1000f, Host.Find("Hero"), 0f, 0f);
			play.Run("wait 0.1");
			Assert.Equal(new[] { Color.red, Color.yellow }, MarkColors());
			Assert.Equal(1, Arrows());
		}
	}

	[Fact]
	public void AFinderEnabledAgainWhileWaitingReportsItsMarkOnce()
	{
		using (Play play = Start())
		{
			GameObject finder = Host.Find("MapMarkFinder");
			int found = 0;
			// Deactivating and reactivating the finder before the map opens must not make it
			// report twice.
			finder.GetComponent<FindMapMark>().OnMarkFound += () => found++;
			finder.SetActive(false);
			finder.SetActive(true);
			play.Run("tap HUD/MiniMap/MapImage");
			Assert.Equal(1, found);
		}
	}

	[Fact]
	public void GetAllFiltersByClassAndInterface()
	{
		// Negative ids keep these entries apart from the scene's. The three types differ in which
		// of IGetPosition and IGetIcon they implement, and of the three only the rotation entry is
		// a GTAGameObjectInfoUniversal.
		GTAGameObjectsInfoManager.Add(-1, new GTAGameObjectInfoFakeObject("fake", Vector3.zero, GTAObjectType.enemie));
		GTAGameObjectsInfoManager.Add(-2, new GTAGameObjectInfoMapTexture("map", null, Vector3.zero, 1000f, null, string.Empty));
		GTAGameObjectsInfoManager.Add(-3, new GTAGameObjectInfoUniversalRotation("rotation", null, "", "", "", GTAObjectType.quest, null));
		try
		{
			// A dictionary's order is not its adding order once other tests' entries were removed.
			Assert.Equal(new[] { -1, -3 }, GTAGameObjectsInfoManager.GetAll<IGetPosition>().Keys.Where(k => k < 0).OrderByDescending(k => k));
			Assert.Equal(new[] { -2, -3 }, GTAGameObjectsInfoManager.GetAll<IGetIcon>().Keys.Where(k => k < 0).OrderByDescending(k => k));
			Assert.Equal(new[] { -3 }, GTAGameObjectsInfoManager.GetAll<GTAGameObjectInfoUniversal>().Keys.Where(k => k < 0));
		}
		finally
		{
			// The registry is static and outlives the test, so finally removes the entries even
			// when an assertion fails.
			GTAGameObjectsInfoManager.Remove(-1);
			GTAGameObjectsInfoManager.Remove(-2);
			GTAGameObjectsInfoManager.Remove(-3);
		}
	}

	[Fact]
	public void ARemovedEntryTakesItsMarkAndArrowWithIt()
	{
		using (Play play = Start())
		{
			GameObject thug = Host.Find("Enemies/Thug1");
			// Disabling the indicator drops the thug's entry, which is keyed by its instance id,
			// and with it the mark and one arrow.
			thug.GetComponent<IndicateObjOnMap>().enabled = false;
			play.Run("wait 0.1");
			Assert.False(GTAGameObjectsInfoManager.GetAll().ContainsKey(thug.GetInstanceID()));
			Assert.Equal(new[] { Color.red, Color.yellow }, MarkColors());
			Assert.Equal(1, Arrows());
		}
	}

	[Fact]
	public void WorldPositionMapsToMapPositionFromTheSnapshotOffset()
	{
		using (Play play = Start())
		{
			// With offset (100, 0, 20) and the place at (100, 0, -80), x gives 100 - 100 = 0 and z
			// gives -80 - 20 = -100. At this scale, world units map one to one, with map y taken
			// from world z.
			MiniMapSpriteController.inst.snapshotOffset = new Vector3(100f, 0f, 20f);
			play.Run("tap HUD/MiniMap/MapImage");
			Image icon = Host.Find("HUD/MapWindow/Map").GetComponentsInChildren<Image>().First(i => i.color == Color.yellow);
			// The place of interest stands at (100, 0, -80).
			Assert.Equal(new Vector3(0f, -100f, 0f), icon.transform.localPosition);
			Assert.Equal(new Vector3(0f, -100f, 0f), Host.Find("HUD/MapWindow/Map/QuestPlaceMark").transform.localPosition);
		}
	}

	[Fact]
	public void AMarkStandsAtItsTargetsPlaceOnTheGroundHoweverHighTheCamera()
	{
		using (Play play = Start())
		{
			Transform thug = Host.Find("Enemies/Thug1").transform;
			MiniMapMark mark = Host.Find("HUD/MiniMap/Marks").GetComponentsInChildren<MiniMapMark>().First(m => m.Target == thug);
			// 430 metres away on the minimap's scale of 0.2 is 86, inside its radius of 90.
			Camera.main.transform.position = thug.position + new Vector3(-430f, 200f, 0f);
			play.Run("wait 0.1");
			Vector2 at = mark.GetComponent<RectTransform>().anchoredPosition;
			// The camera's height of 200 leaves y at 0, so height does not shift the mark; both
			// checks allow one decimal place.
			Assert.Equal(86f, at.x, 1);
			Assert.Equal(0f, at.y, 1);
		}
	}
}
