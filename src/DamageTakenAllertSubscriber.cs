/*
 * Shows an alert panel the first times the tagged Player's CharLife raises OnDamagedFlying, with
 * the count kept in PlayerPrefs across sessions. Start destroys the component if the stored count
 * has already reached the limit; otherwise Update keeps searching for the player and subscribes at
 * most once per found CharLife. When the player goes missing, the flag is reset so a newly found
 * CharLife gets subscribed.
 */
using UnityEngine;

public class DamageTakenAllertSubscriber : MonoBehaviour
{
	private const string showAllertAmountKey = "DamageTakenDuringFlyAmount";
	/// <summary>
	/// A limit of 1 means the panel is shown once; being static, it is shared by every instance.
	/// </summary>
	private static int showAllertAmount = 1;
	private static int currentShowAllertAmount;

	[SerializeField]
	private string headText;
	[SerializeField]
	private string mainText;
	[SerializeField]
	private string okButtonText;

	private CharLife playerLife;

	private bool subscribed;


	private void Start()
	{
		currentShowAllertAmount = PlayerPrefs.GetInt(showAllertAmountKey, 0);

		if (currentShowAllertAmount < showAllertAmount)
		{
			playerLife = FindPlayerLife();
			if (playerLife != null) 
			{
				Subscribe();
			}
		}
		else
		{
			Destroy(this);
		}
	}

	private void Update()
	{
		if (playerLife != null) 
		{
			Subscribe();
		}
		else
		{
			subscribed = false;
			playerLife = FindPlayerLife();
		}
	}

	private void Subscribe()
	{
		if (!subscribed)
		{
			playerLife.OnDamagedFlying += ShowAllert;
			subscribed = true;
		}
	}

	private void OnDisable()
	{
		if (subscribed)
		{
			playerLife.OnDamagedFlying -= ShowAllert;
			subscribed = false;
		}
	}

	private CharLife FindPlayerLife()
	{
		CharLife playerLife = null;

		GameObject playerObject = GameObject.FindGameObjectWithTag("Player");
		if (playerObject != null)
		{
			playerLife = playerObject.GetComponent<CharLife>();
		}

		return playerLife;
	}

	private void ShowAllert()
	{
		// Re-reads PlayerPrefs so shows by other instances count: stored 0 is below 1, so the
		// panel shows and 1 is stored; any later call destroys the component.
		currentShowAllertAmount = PlayerPrefs.GetInt(showAllertAmountKey, 0);
		if (currentShowAllertAmount < showAllertAmount)
		{
			ReplayTutorialStepPanel.ShowReplayStepPanel(headText, mainText, okButtonText, null);
			currentShowAllertAmount += 1;
			PlayerPrefs.SetInt(showAllertAmountKey, currentShowAllertAmount);
		}
		else
		{
			Destroy(this);
		}
	}
}
