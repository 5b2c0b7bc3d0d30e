using UnityEngine;

public class ParticleSortedLayer : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Particles draw on the Foreground sorting layer so sprites do not hide them.
		particleSystem.renderer.sortingLayerName = "Foreground";
	}
}
