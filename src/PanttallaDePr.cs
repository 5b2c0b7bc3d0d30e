using UnityEngine;
using System.Collections;

public class PanttallaDePr : MonoBehaviour {

	public GameObject boton;

	// Use this for initialization
	IEnumerator Start () {
		// The continue button stays hidden for the first eight seconds of this screen.
		yield return new WaitForSeconds(8);

		boton.SetActive (true);

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
