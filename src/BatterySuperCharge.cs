/*
 * Gives the touching collector a super charge, then deactivates itself.
 */
using UnityEngine;

public class BatterySuperCharge : MonoBehaviour {

	void OnTriggerEnter2D (Collider2D col) {

		col.GetComponent<ItemCollector> ().SuperCharge ();

		gameObject.SetActive (false);
	}
}
