using System.Reflection;
using StandIn;
using UnityEditor.Events;
using UnityEngine;

/// <summary>
/// The bomb-defusing story quest item, a prefab that the story's chain places at its own spot: the
/// timed objective (two minutes) with its adapter for the story's briefing, and the bomb ahead of the
/// spot, shown red on the map, whose trigger kneels the hero for the mini-game (three rounds of two,
/// three and four buttons) and whose defusing is aborted by damage to the hero.
/// </summary>
public static partial class GameScene
{
	private static EQI_BaseQuestAdapter BuildBombItem(Sprite senpai)
	{
		return Engine.BuildAsset(() =>
		{
			GameObject item = new GameObject("BombQuest");
			GameObject explosion = Engine.BuildAsset(() => new GameObject("BigExplosion"));
			explosion.AddComponent<ParticleSystem>();
			Inspector.Set(item.AddComponent<EQI_DufuseBomb>(), ("_explosionPrefab", explosion));
			Inspector.Set(item.AddComponent<BaseQuest>(), ("time", 120f));
			EQI_BaseQuestAdapter adapter = Inspector.Set(item.AddComponent<EQI_BaseQuestAdapter>(),
				("_baseQuestForAdapter", item.GetComponent<BaseQuest>()), ("_senpaiGiveQuest", true), ("_senpaiAvatar", senpai),
				("_nameText", "bomb_quest_name"), ("_descriptionText", "bomb_quest_description"),
				("_descriptionFromSenpaiText", "bomb_quest_senpai"), ("_timeoutAfterQuest", 1f));

			GameObject bomb = new GameObject("Bomb");
			bomb.transform.SetParent(item.transform);
			bomb.transform.localPosition = new Vector3(0f, 0f, 4f);
			GameObject model = new GameObject("BombModel");
			model.transform.SetParent(bomb.transform);
			model.transform.localPosition = Vector3.zero;
			model.AddComponent<MeshRenderer>();
			Inspector.Set(bomb.AddComponent<SphereCollider>(), ("m_IsTrigger", true), ("m_Radius", 1f));
			Inspector.Set(bomb.AddComponent<IndicateObjOnMap>(), ("_color", Color.red));

			BombDemining demining = Inspector.Set(bomb.AddComponent<BombDemining>(),
				("_options", new[] { Option(2, 0.6f), Option(3, 0.5f), Option(4, 0.4f) }),
				("_prefabBigExplosion", explosion), ("_bomb", model),
				("_runtimeAnimatorController", new RuntimeAnimatorController("KneelDefusing")));
			OnTriggerEnterSender sender = Inspector.Set(bomb.AddComponent<OnTriggerEnterSender>(), ("_countSender", 100f));
			UnityEventTools.AddPersistentListener(sender.onEnter, demining.OnTriggerEnterPlayer);
			UnityEventTools.AddPersistentListener(bomb.AddComponent<EventDamageMainCharacter>().OnDamage, demining.OnDamagePlayer);
			return adapter;
		});
	}

	private static BombDemining.Options Option(int countCombinations, float timeCombinations)
	{
		BombDemining.Options option = new BombDemining.Options();
		BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
		typeof(BombDemining.Options).GetField("_countCombinations", flags).SetValue(option, countCombinations);
		typeof(BombDemining.Options).GetField("_timeCombinations", flags).SetValue(option, timeCombinations);
		return option;
	}
}
