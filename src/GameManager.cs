/*
 * Runs the round loop: it records the player's start position, resets points, the player and every
 * item child, then fades the overlay from opaque to clear. On a win or loss it hides the minimap,
 * freezes the player and fades the overlay to opaque. It then clears both result banners,
 * reinitializes and fades back out, so rounds restart without reloading the scene.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour {

	public Transform monsters;
	public Transform items;
	public Player player;
	public SpriteRenderer fadeinout;

	public GameObject minimap;

	private Vector3 initialPos;

	public GameObject gameOver;
	public GameObject youWin;


	int points = 0;


	void Awake()
	{
		// Captured in Awake so each restart returns the player to its placed position.
		initialPos = player.transform.position;
	}

	void Start ()
	{
		Initialize ();
		StartCoroutine (fadeOut (null));
	}

	void Initialize()
	{
		minimap.SetActive (true);


		//initialize gamestate
		points = 0;

		//initialize player
		player.transform.position = initialPos;

		//enable all items
		foreach(Transform item in items)
		{
			// Re-enables pickups that deactivated themselves on collection; only direct children
			// of items are visited.
			item.gameObject.SetActive(true);
		}

		// Re-enables the player, which refills the flashlight and restarts its drain coroutine.
		player.Initialize ();
		minimap.SetActive (true);
	}


	public void KeyAquired()
	{
		points++;
	}

	public void PlayerLost()
	{
		EndGame ();
		gameOver.SetActive (true);
	}

	public void PlayerWon()
	{
		EndGame ();
		youWin.SetActive (true);
	}

	void EndGame()
	{
		minimap.SetActive (false);
		// Deactivate stops the flashlight's coroutines, so the drain cannot call PlayerLost again
		// during the fade.
		player.Deactivate ();

		StartCoroutine (fadeIn (() => {
			
			//reset all UI elements(feedback for player)
			gameOver.SetActive(false);
			youWin.SetActive(false);
		
			//initialize (also enables player components)
			Initialize();
		
			//start the FadeOut
			StartCoroutine(fadeOut(null));

		}));
	}

	IEnumerator fadeIn(System.Action callback)
	{
		Color color = fadeinout.color;
		color.a = 0;
		fadeinout.color = color;

		// Alpha rises by elapsed seconds each frame, so a fade from 0 to 1 takes about one second.
		while (color.a < 1)
		{
			color = fadeinout.color;
			color.a += Time.deltaTime;
			fadeinout.color = color;
			yield return null;
		}

		// The callback runs only once the overlay is fully opaque, so the reset happens while the
		// scene is hidden.
		if (callback!=null)
			callback();
	}

	IEnumerator fadeOut(System.Action callback)
	{
		Color color = fadeinout.color;
		color.a = 1;
		fadeinout.color = color;

		// Mirrors fadeIn, lowering alpha from 1 to 0 over about one second.
		while (color.a > 0)
		{
			color = fadeinout.color;
			color.a -= Time.deltaTime;
			fadeinout.color = color;
			yield return null;
		}
		
		if (callback!=null)
			callback();
	}
}
