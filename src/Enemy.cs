/*
 * Launches the body once at start at speed along StartingAngle, clockwise from up; for example, 90
 * gives velocity (speed, 0).
 */
using UnityEngine;

[SelectionBase]
public class Enemy : MonoBehaviour {

	public float speed = 1;

	[Range (0,360)]
	public float StartingAngle;

	void Start () {

		rigidbody2D .velocity = new Vector2 (Mathf.Sin (Mathf.Deg2Rad * StartingAngle), Mathf.Cos(Mathf.Deg2Rad * StartingAngle)) * speed;
	
	}

}
