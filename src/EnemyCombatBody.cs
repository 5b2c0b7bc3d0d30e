/*
 * Plays OnHitSound through the shared AudioManager whenever anything enters its trigger.
 */
using UnityEngine;

public class EnemyCombatBody : MonoBehaviour {
	public AudioClip OnHitSound;

	void OnTriggerEnter2D (Collider2D col) {
		AudioManager.PlayOneShot (OnHitSound);
	}
}
