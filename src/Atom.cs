/*
 * Reports a trigger contact to the entering collider's ItemCollector, which declares the win.
 */
using UnityEngine;

public class Atom : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D col)
	{
		col.GetComponent<ItemCollector>().AtomAcquired();
	}
}
