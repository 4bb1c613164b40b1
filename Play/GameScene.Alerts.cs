using StandIn;
using UnityEngine;

/// <summary>
/// Alerts and recovery: the HUD's warning, once, when the flying hero is hurt, and the recovery
/// panel when a story quest ends in success.
/// </summary>
public static partial class GameScene
{
	private static void BuildAlerts(GameObject hud)
	{
		Inspector.Set(hud.AddComponent<DamageTakenAllertSubscriber>(),
			("headText", "damage_flying_head"), ("mainText", "damage_flying_text"), ("okButtonText", "damage_flying_ok"));
		new GameObject("RecoveryPanelAdder").AddComponent<RecoveryPanelAdder>();
	}
}
