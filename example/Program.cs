// The start: builds the levels as their scenes would hold them and plays the typed lines.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Registers one builder per level name, then plays standard input: "click x y" clicks at that
/// world point, any other line is seconds followed by key names held that long, and the active
/// objects are printed after each line.
/// </summary>
public static class Program {

	public static void Main () {
		Register ();
		// Only names the pending level; the first Engine.Frame, run by Hold, clears the objects
		// and calls its builder.
		Application.LoadLevel ("Inicio");
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null) {
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			if (words [0] == "click")
				Engine.Click (new Vector3 (float.Parse (words [1]), float.Parse (words [2])));
			else
				Hold (float.Parse (words [0]), words.Skip (1).Select (Enum.Parse<KeyCode>).ToArray ());
			Print ();
		}
	}

	public static void Hold (float seconds, params KeyCode[] keys) {
		// Replaces the held set, so keys named on an earlier line are released here.
		Engine.keys = keys.ToHashSet ();
		// Rounds seconds to whole 0.02 s frames: 0.5 gives 25 frames, and zero or negative seconds
		// run none.
		for (int n = (int)Math.Round (seconds / Time.deltaTime); n > 0 && !Engine.quit; n--)
			Engine.Frame ();
	}

	public static void Register () {
		Engine.levels ["Inicio"] = Inicio;
		Engine.levels ["Intro"] = () => Make ("intro").AddComponent<IntroWait> ();
		Engine.levels ["Nivel 1"] = Nivel1;
	}

	static void Print () {
		// Counts every frame since the program started, as frameCount is not reset when a level
		// loads.
		Console.WriteLine ($"{Time.frameCount * Time.deltaTime:0.00} s, {Application.loadedLevelName}");
		foreach (GameObject o in Engine.objects.Where (o => o.activeInHierarchy)) {
			Vector3 at = o.transform.position;
			string s = $"  {o.name} ({at.x:0.00}, {at.y:0.00})";
			Renderer r = o.GetComponent<Renderer> ();
			if (o.GetComponent<FlashLight> () is FlashLight f)
				s += $" battery {f.BatteryLife:0.0} cone {f.light.spotAngle:0.0}";
			if (r?.material.mainTexture != null)
				s += " shows " + r.material.mainTexture.name;
			if (r?.sortingLayerName != null)
				s += " layer " + r.sortingLayerName;
			if (r is SpriteRenderer sprite)
				s += $" alpha {sprite.color.a:0.00}";
			if (o.transform.lookingAt != null)
				s += " facing " + o.transform.lookingAt.gameObject.name;
			if (o.GetComponent<GameManager> () is GameManager manager)
				s += " points " + Points (manager);
			Console.WriteLine (s);
		}
		foreach (string call in Engine.gui)
			Console.WriteLine ("  gui " + call);
	}

	/// <summary>
	/// Reads the private int field points by reflection; GetField gives null if GameManager has no
	/// such field, and the call then throws.
	/// </summary>
	public static int Points (GameManager manager) => (int)typeof (GameManager).GetField ("points", BindingFlags.NonPublic | BindingFlags.Instance).GetValue (manager);

	/// <summary>
	/// The parent is set before the position, so x and y are world coordinates and the child stores
	/// its offset from the parent.
	/// </summary>
	static GameObject Make (string name, float x = 0, float y = 0, Transform parent = null) {
		GameObject o = new GameObject (name);
		o.transform.parent = parent;
		o.transform.position = new Vector3 (x, y);
		return o;
	}

	// Layer 0 is the player's and the items', 1 the enemies' and the body's.
	static GameObject Collide (GameObject o, int layer = 0) {
		o.layer = layer;
		// With radius 0.5, two such colliders on one layer trigger once their centres are less
		// than 1 apart.
		o.AddComponent<Collider2D> ().radius = 0.5f;
		return o;
	}

	static void Inicio () {
		GameObject screen = Make ("screen");
		screen.AddComponent<Renderer> ();
		screen.AddComponent<StartScreen> ().movie = new MovieTexture { name = "movie" };
		// The button is made inactive below, so Click, which reaches only active colliders,
		// ignores it until something shows it.
		GameObject boton = screen.AddComponent<PanttallaDePr> ().boton = Collide (Make ("boton", 0, -2));
		boton.AddComponent<StartButton> ();
		boton.SetActive (false);
	}

	static void Nivel1 () {
		GameObject player = Collide (Make ("player"));
		Transform t = player.transform;
		Player p = player.AddComponent<Player> ();
		player.AddComponent<Rigidbody2D> ();
		ItemCollector collector = player.AddComponent<ItemCollector> ();
		p.speed = 3;
		p.model = Make ("model", 0, 0, t).transform;
		p.lookRight = Make ("lookRight", 1, 0, t).transform;
		p.lookLeft = Make ("lookLeft", -1, 0, t).transform;
		// One FlashLight is shared by the player, the item collector and the combat body.
		FlashLight f = collector.flashLight = p.flashLight = Make ("flashlight", 0, 0, t).AddComponent<FlashLight> ();
		f.gameObject.AddComponent<Light> ();
		f.LightMinimumRange = 10;
		f.LightMaximumRange = 60;
		f.BatteryConsumptionPerSecond = 5;
		// Layer 1, with the enemies, so enemy contacts reach CombatBody while the player's layer 0
		// meets items and the atom.
		Collide (Make ("body", 0, 0, t), 1).AddComponent<CombatBody> ().flashLight = f;

		Transform[] enemies = { MakeEnemy ("enemy1", -12, 5, 90), MakeEnemy ("enemy2", 3, -8, 0) };

		Transform items = Make ("items").transform;
		Make ("battery1", 3, 0, items).AddComponent<BatteryPickup> ().Energy = 30;
		Make ("battery2", -3, 0, items).AddComponent<BatteryPickup> ().Energy = 30;
		Make ("supercharge", 0, -3, items).AddComponent<BatterySuperCharge> ();
		Make ("key", 0, 3, items).AddComponent<Key> ();
		// Iterating a Transform yields the objects whose parent is items, so all four pickups get
		// a layer 0 collider.
		foreach (Transform item in items)
			Collide (item.gameObject);
		Atom atom = Collide (Make ("atom", 8, 0)).AddComponent<Atom> ();

		GameObject minimap = Make ("minimap");
		Camera camera = minimap.AddComponent<Camera> ();
		camera.orthographicSize = 10;
		// A 160 by 120 pixel view with orthographicSize 10 maps one world unit to 120 / 2 / 10 = 6
		// pixels in WorldToScreenPoint.
		camera.pixelRect = new Rect (480, 360, 160, 120);
		Minimap map = minimap.AddComponent<Minimap> ();
		map.enemies = enemies;
		map.player = t;
		map.atom = atom.transform;
		map.enemyMarker = new Texture2D { name = "enemyMarker" };
		map.playerMarker = new Texture2D { name = "playerMarker" };
		map.atomMarker = new Texture2D { name = "atomMarker" };

		// Each AddComponent returns the component and .gameObject leads back, so all three land on
		// the particles object.
		Make ("particles").AddComponent<ParticleSystem> ().gameObject.AddComponent<Renderer> ().gameObject.AddComponent<ParticleSortedLayer> ();

		GameManager manager = Make ("gameManager").AddComponent<GameManager> ();
		manager.gameObject.AddComponent<AudioSource> ();
		manager.gameObject.AddComponent<AudioManager> ();
		collector.gameManager = f.gameManager = manager;
		manager.items = items;
		manager.player = p;
		manager.fadeinout = Make ("fade").AddComponent<SpriteRenderer> ();
		manager.minimap = minimap;
		(manager.gameOver = Make ("gameOver")).SetActive (false);
		(manager.youWin = Make ("youWin")).SetActive (false);
	}

	static Transform MakeEnemy (string name, float x, float y, float angle) {
		GameObject o = Collide (Make (name, x, y), 1);
		o.AddComponent<Enemy> ().StartingAngle = angle;
		o.AddComponent<Rigidbody2D> ();
		o.AddComponent<EnemyCombatBody> ().OnHitSound = new AudioClip { name = "hit" };
		return o.transform;
	}
}
