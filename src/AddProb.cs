/*
 * Adds one hundred to each of four static consumable counters when called.
 */
using UnityEngine;

public class AddProb : MonoBehaviour {
	public void AddProbirk () {
			HeroesConsumables.EnergyBig += 100;
			HeroesConsumables.EnergySmall += 100;
			HeroesConsumables.HealthBig += 100;
			HeroesConsumables.HealthSmall += 100;		
	}
}
