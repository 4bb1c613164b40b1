using UnityEngine;

/// <summary>
/// A car's health, on the car root. A wrecked car's engine stops and won't start again.
/// </summary>
public class CarLife : MonoBehaviour
{
	[SerializeField] private float _maxHealth = 500f;

	private float _currentHealth;

	public float currentHealth
	{
		get { return _currentHealth; }
	}

	void Awake()
	{
		_currentHealth = _maxHealth;
	}

	public void TakeDamage(float damage, GameObject source)
	{
		if (_currentHealth <= 0f)
		{
			return;
		}
		_currentHealth = Mathf.Max(_currentHealth - damage, 0f);
		if (_currentHealth <= 0f)
		{
			GetComponent<GTAVehicleAdapter>().EngineRunning = false;
		}
	}
}
