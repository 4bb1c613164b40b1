using UnityEngine;

public class RecoveryPanelAdder : MonoBehaviour
{
	private void Start()
	{
	}

	private void OnDestroy()
	{
	}

	private void InstanceOnOnCureQuestEnd(bool result)
	{
		// Only a successful result opens the panel; false is ignored.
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
