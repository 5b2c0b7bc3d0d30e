/*
 * Offers a static one-shot sound call that plays through the audio source of the most recently
 * awakened instance.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

	static AudioManager instance;
	// Use this for initialization
	void Awake () {
		instance = this;
	}

	public static void PlayOneShot(AudioClip clip)
	{
		instance.audio.PlayOneShot (clip);
	}

}
