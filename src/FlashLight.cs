/*
 * Drains a battery over time and widens the light's spot angle with charge, telling the
 * GameManager the player lost once it runs out. Initialize resets the charge to 100 and starts the
 * drain coroutine.
 */
using UnityEngine;
using System.Collections;

public class FlashLight : MonoBehaviour {

	private float batteryLife;
	public float BatteryLife
	{
		get{
			return batteryLife;
		}
		set{
			batteryLife = value;
			// Only the upper bound is clamped, so damage can push the charge below zero.
			if (batteryLife > 150)
				batteryLife = 150;
		}
	}

	public float LightMinimumRange;
	public float LightMaximumRange;
	public float BatteryConsumptionPerSecond;
	public GameManager gameManager;
	private float TargetLightRange;

	public void Initialize () {

		BatteryLife = 100;

		StartCoroutine (ConsumeBattery ());

	}
	
	// Update is called once per frame
	void Update () {
	
		// Charge from 0 to 150 maps linearly onto the minimum to maximum angle, so 75 gives the
		// midpoint; out-of-range charge clamps to an end.
		light.spotAngle = Mathf.Lerp (LightMinimumRange, LightMaximumRange, Mathf.InverseLerp (0, 150, BatteryLife));

	}

	IEnumerator ConsumeBattery()
	{
		// The loop ends only when the charge reaches zero or below, whether from draining or from
		// damage.
		while (BatteryLife > 0) {

			BatteryLife -= BatteryConsumptionPerSecond * Time.deltaTime;

			yield return null;
		}

		gameManager.PlayerLost ();
	}
}
