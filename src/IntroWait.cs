/*
 * Waits four seconds after the scene starts, then loads the scene named "Nivel 1".
 */
using UnityEngine;
using System.Collections;

public class IntroWait : MonoBehaviour {

	// Use this for initialization
	IEnumerator Start () {

		yield return new WaitForSeconds (4);

		Application.LoadLevel ("Nivel 1");

	}
}
