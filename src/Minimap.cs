/*
 * Draws small GUI markers for the enemies, the player and the atom at the positions where this
 * object's camera sees them. Update projects each world position to screen pixels and caches it,
 * and OnGUI then draws from that cache.
 */
using UnityEngine;

public class Minimap : MonoBehaviour {

	private Vector2[] enemyScreenPosition;
	private Vector2 playerScreenPosition;
	private Vector2 atomScreenPosition;

	public Transform[] enemies;
	public Transform player;
	public Transform atom;

	public Texture2D enemyMarker;
	public Texture2D playerMarker;
	public Texture2D atomMarker;

	void Awake()
	{
		// The cache is sized once here, so the enemies array must keep this length afterwards.
		enemyScreenPosition = new Vector2[enemies.Length];
	}

	// Update is called once per frame
	void Update () {


		Vector3 temp;
		// Only x and y are kept; the depth from the projection is dropped.
		temp = camera.WorldToScreenPoint(atom.position);
		atomScreenPosition = new Vector2(temp.x, temp.y);


		temp = camera.WorldToScreenPoint(player.position);
		playerScreenPosition = new Vector2(temp.x, temp.y);

		for (int i = 0; i < enemies.Length; i++) {
		
			temp = camera.WorldToScreenPoint(enemies[i].position);

			enemyScreenPosition[i] = new Vector2 (temp.x, temp.y);

		
		}


	}

	void OnGUI()
	{
		for (int i = 0; i < enemies.Length; i++) {

			// Screen space has y pointing up but GUI space has y pointing down, hence the flip;
			// the 2-pixel offset centres the 5-pixel marker, so screen (100,50) on a
			// 600-pixel-high screen draws at (98,548).
			GUI.DrawTexture(new Rect(enemyScreenPosition[i].x - 2,Screen.height-enemyScreenPosition[i].y - 2, 5,5), enemyMarker);
		
		}

		GUI.DrawTexture (new Rect (playerScreenPosition.x - 2,Screen.height -playerScreenPosition.y - 2, 5,5), playerMarker);
		// The atom marker is 10 pixels across and is centred by its 5-pixel offset.
		GUI.DrawTexture(new Rect(atomScreenPosition.x - 5,Screen.height - atomScreenPosition.y - 5, 10,10), atomMarker);

	}
}
