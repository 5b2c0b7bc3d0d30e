/*
 * Drains 40 from the linked flashlight's battery on each trigger entry, whatever collider enters.
 */
using UnityEngine;

public class CombatBody : MonoBehaviour {

	public FlashLight flashLight;

	void OnTriggerEnter2D () {

		flashLight.BatteryLife -= 40;

	}
}
