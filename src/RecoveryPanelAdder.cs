/*
 * Opens the recovery panel whenever the cure quest ends with a true result; the subscription lasts
 * from Start until this object is destroyed.
 */
using UnityEngine;

public class RecoveryPanelAdder : MonoBehaviour
{
	private void Start()
	{
		EventQuestSystem.Instance.OnCureQuestEnd += InstanceOnOnCureQuestEnd;
	}

	private void OnDestroy()
	{
		EventQuestSystem.Instance.OnCureQuestEnd -= InstanceOnOnCureQuestEnd;
	}

	private void InstanceOnOnCureQuestEnd(bool result)
	{
		if (result)
		{
			RecoveryPanel.Show();
		}
	}

	[ContextMenu("Show")]
	private void ShowPrivate()
	{
		RecoveryPanel.Show();
	}
}
