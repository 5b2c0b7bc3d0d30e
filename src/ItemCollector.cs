/*
 * Receives pickup calls from items touching the player and routes them to the flashlight battery
 * or to the GameManager's score and win handling.
 */
using UnityEngine;

public class ItemCollector : MonoBehaviour {

	public FlashLight flashLight;
	public GameManager gameManager;

	public void BatteryPickup (float BatteryCharge) {
		flashLight.BatteryLife += BatteryCharge;
	}

	public void SuperCharge()
	{
		// Because the setter caps the charge at 150, this fills the battery from any non-negative
		// level.
		flashLight.BatteryLife += 150;
	}

	public void KeyAcquired()
	{
		gameManager.KeyAquired ();
	}

	public void AtomAcquired()
	{
		gameManager.PlayerWon ();
	}
}
