/*
 * Puts the movie on this object's material, starts playback and labels on screen whether it is
 * playing.
 */
using UnityEngine;

public class StartScreen : MonoBehaviour {

	public MovieTexture movie;

	// Use this for initialization
	void Start () {
	
		renderer.material.mainTexture = movie;

		movie.Play ();
	}

	void OnGUI(){
		GUILayout.Label (movie.isPlaying.ToString ());
	}
}
