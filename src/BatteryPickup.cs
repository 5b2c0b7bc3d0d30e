/*
 * Adds its Energy to the touching collector's flashlight battery, then deactivates itself.
 */
using UnityEngine;

public class BatteryPickup : MonoBehaviour {

	public float Energy;

	void OnTriggerEnter2D(Collider2D col)
	{
		col.GetComponent<ItemCollector> ().BatteryPickup (Energy);

		gameObject.SetActive (false);
	}
}
