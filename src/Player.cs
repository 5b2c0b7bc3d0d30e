/*
 * Moves the player from the input axes, turns its model toward a left or right target and quits on
 * Escape. Update reads input, and FixedUpdate applies it as velocity. Deactivate stops the
 * flashlight drain and halts movement, and Initialize re-enables both.
 */
using UnityEngine;

[SelectionBase]
public class Player : MonoBehaviour {

	public float speed = 1;
	private Vector2 direction;

	public bool useRawInput;

	public FlashLight flashLight;
	public Camera mainCamera;

	public Transform lookRight;
	public Transform lookLeft;
	public Transform model;

	public void Initialize()
	{
		enabled = true;
		flashLight.Initialize ();
	}

	public void Deactivate()
	{
		flashLight.StopAllCoroutines ();
		// Disabling stops Update and FixedUpdate, so clearing direction and velocity leaves the
		// body still.
		enabled = false;
		direction = Vector2.zero;
		rigidbody2D.velocity = direction;
	}
	
	// Update is called once per frame
	void Update () {

		if (useRawInput) {
			direction.y = Input.GetAxisRaw ("Vertical");
			direction.x = Input.GetAxisRaw ("Horizontal");
		} else {
			direction.y = Input.GetAxis ("Vertical");
			direction.x = Input.GetAxis ("Horizontal");
		}




		// Zero horizontal input keeps the model's last facing.
		if (direction.x > 0) {
			model.transform.LookAt (lookRight);
		}
		if (direction.x < 0) {
			model.transform.LookAt (lookLeft);
		}


	
		if (Input.GetKeyDown(KeyCode.Escape)){
			Application.Quit();
		}

	}
	
	void FixedUpdate () {

		// The direction is not normalized, so full diagonal input moves at about 1.41 times speed.
		rigidbody2D.velocity = direction * speed;
	}
}
