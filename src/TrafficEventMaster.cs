using System;
using UnityEngine;

/// <summary>
/// Announces who gets into and out of which car. Those who do it call the raise methods, since only
/// this class can fire its events.
/// </summary>
public class TrafficEventMaster : MonoBehaviour
{
	public static TrafficEventMaster Instance;

	public event Action<CharLife, CarLife> OnGetInTheCar;

	public event Action<CharLife, CarLife> OnGetOutTheCar;

	void Awake()
	{
		Instance = this;
	}

	public void GetInTheCar(CharLife driver, CarLife car)
	{
		if (OnGetInTheCar != null)
		{
			OnGetInTheCar(driver, car);
		}
	}

	public void GetOutTheCar(CharLife driver, CarLife car)
	{
		if (OnGetOutTheCar != null)
		{
			OnGetOutTheCar(driver, car);
		}
	}
}
