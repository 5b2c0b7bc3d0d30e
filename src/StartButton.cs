using UnityEngine;

public class StartButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnMouseDown () {

		// Needs a collider on this object for the mouse click to register.
		Application.LoadLevel("Intro");

	}
}
