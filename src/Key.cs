/*
 * Tells the entering collider's ItemCollector a key was collected; the key itself stays active.
 */
using UnityEngine;

public class Key : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D col){
		col.GetComponent<ItemCollector> ().KeyAcquired ();
	}

}
