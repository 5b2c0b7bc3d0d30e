// A stand-in for the Unity engine, not the engine: what src/ and the start call, and a frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object {
	public string name;
}

public class GameObject : Object {
	public Transform transform;
	public int layer;
	bool active = true;
	internal List<Component> components = new ();

	public GameObject (string name) {
		this.name = name;
		transform = AddComponent<Transform> ();
		Engine.objects.Add (this);
	}

	public bool activeInHierarchy => active && transform.parent?.gameObject.activeInHierarchy != false;
	public void SetActive (bool value) => active = value;

	public T AddComponent<T> () where T : Component, new () {
		T component = new T { gameObject = this };
		components.Add (component);
		return component;
	}

	public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
}

public class Component {
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public AudioSource audio => GetComponent<AudioSource> ();
	public Light light => GetComponent<Light> ();
	public Camera camera => GetComponent<Camera> ();
	public Renderer renderer => GetComponent<Renderer> ();
	public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D> ();
	public ParticleSystem particleSystem => GetComponent<ParticleSystem> ();
	public T GetComponent<T> () => gameObject.GetComponent<T> ();
}

public class Transform : Component, IEnumerable {
	public Transform parent;
	Vector3 localPosition;
	public Transform lookingAt;

	public Vector3 position {
		get => parent == null ? localPosition : parent.position + localPosition;
		set => localPosition = parent == null ? value : value - parent.position;
	}

	/// <summary>
	/// Only records the target, unlike Unity, which rotates the transform to face it.
	/// </summary>
	public void LookAt (Transform target) => lookingAt = target;
	public IEnumerator GetEnumerator () => Engine.objects.Select (o => o.transform).Where (t => t.parent == this).GetEnumerator ();
}

public class MonoBehaviour : Component {
	public bool enabled = true;
	internal bool awoke, started;
	Dictionary<IEnumerator, int> running = new ();

	public void StartCoroutine (IEnumerator routine) {
		running [routine] = 0;
		Advance (routine);
	}

	public void StopAllCoroutines () => running.Clear ();

	void Advance (IEnumerator routine) {
		if (!routine.MoveNext () || !running.ContainsKey (routine))
			running.Remove (routine);
		else
			running [routine] = Time.frameCount + (routine.Current is WaitForSeconds wait ? (int)Math.Round (wait.seconds / Time.deltaTime) : 1);
	}

	internal void StepCoroutines () {
		foreach (IEnumerator routine in running.Keys.ToList ())
			if (running.TryGetValue (routine, out int frame) && frame <= Time.frameCount)
				Advance (routine);
	}
}

public struct Vector2 {
	public float x, y;
	public Vector2 (float x, float y) { this.x = x; this.y = y; }
	public static Vector2 zero => new ();
	public static Vector2 operator * (Vector2 v, float f) => new Vector2 (v.x * f, v.y * f);
	public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y);
}

public struct Vector3 {
	/// <summary>
	/// Only x and y; Unity's Vector3 also has z.
	/// </summary>
	public float x, y;
	public Vector3 (float x, float y) { this.x = x; this.y = y; }
	public float magnitude => (float)Math.Sqrt (x * x + y * y);
	public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y);
	public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y);
}

public struct Color {
	public float a;
}

public struct Rect {
	public float x, y, width, height;
	public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	public override string ToString () => $"({x:0.#}, {y:0.#}, {width}, {height})";
}

public class SelectionBaseAttribute : Attribute { }

public class RangeAttribute : Attribute {
	public RangeAttribute (float min, float max) { }
}

public class AudioClip : Object { }

public class Texture : Object { }

public class Texture2D : Texture { }

public class MovieTexture : Texture {
	public bool isPlaying;
	public void Play () => isPlaying = true;
}

public class Material {
	public Texture mainTexture;
}

public class Renderer : Component {
	public Material material = new ();
	public string sortingLayerName;
}

public class SpriteRenderer : Renderer {
	public Color color;
}

public class Light : Component {
	public float spotAngle;
}

public class Rigidbody2D : Component {
	public Vector2 velocity;
}

public class Collider2D : Component {
	/// <summary>
	/// A radius on the base class, which Unity's Collider2D lacks; only its circle collider has
	/// one.
	/// </summary>
	public float radius;
	internal bool Touches (Vector3 point, float margin) => (point - transform.position).magnitude < radius + margin;
}

public class ParticleSystem : Component { }

public class AudioSource : Component {
	/// <summary>
	/// Prints the clip's name instead of playing it.
	/// </summary>
	public void PlayOneShot (AudioClip clip) => Console.WriteLine ("sound: " + clip.name);
}

public class Camera : Component {
	public float orthographicSize;
	public Rect pixelRect;

	public Vector3 WorldToScreenPoint (Vector3 point) {
		Vector3 offset = point - transform.position;
		float pixels = pixelRect.height / 2 / orthographicSize;
		return new Vector3 (pixelRect.x + pixelRect.width / 2 + offset.x * pixels, pixelRect.y + pixelRect.height / 2 + offset.y * pixels);
	}
}

public class WaitForSeconds {
	internal float seconds;
	public WaitForSeconds (float seconds) => this.seconds = seconds;
}

public static class Mathf {
	public const float Deg2Rad = (float)(Math.PI / 180);
	public static float Sin (float f) => (float)Math.Sin (f);
	public static float Cos (float f) => (float)Math.Cos (f);
	public static float Lerp (float a, float b, float t) => a + (b - a) * Math.Clamp (t, 0, 1);
	public static float InverseLerp (float a, float b, float value) => Math.Clamp ((value - a) / (b - a), 0, 1);
}

public static class Time {
	/// <summary>
	/// A fixed step of 0.02 s every frame, where Unity's deltaTime varies from frame to frame.
	/// </summary>
	public const float deltaTime = 0.02f;
	public static int frameCount;
}

public enum KeyCode { Escape, UpArrow, DownArrow, LeftArrow, RightArrow }

public static class Input {
	static HashSet<KeyCode> held = new (), down = held;
	/// <summary>
	/// The eased axes move toward the raw value by a fixed 0.06 per frame, not by the Input
	/// Manager's sensitivity and gravity.
	/// </summary>
	static float horizontal, vertical, ease = 3 * Time.deltaTime;

	internal static void Step () {
		down = Engine.keys.Except (held).ToHashSet ();
		held = Engine.keys.ToHashSet ();
		horizontal += Math.Clamp (GetAxisRaw ("Horizontal") - horizontal, -ease, ease);
		vertical += Math.Clamp (GetAxisRaw ("Vertical") - vertical, -ease, ease);
	}

	static int Held (KeyCode key) => held.Contains (key) ? 1 : 0;
	public static float GetAxisRaw (string axis) => axis == "Horizontal" ? Held (KeyCode.RightArrow) - Held (KeyCode.LeftArrow) : Held (KeyCode.UpArrow) - Held (KeyCode.DownArrow);
	public static float GetAxis (string axis) => axis == "Horizontal" ? horizontal : vertical;
	public static bool GetKeyDown (KeyCode key) => down.Contains (key);
}

public static class Application {
	public static string loadedLevelName;
	public static void LoadLevel (string name) => Engine.next = name;
	public static void Quit () => Engine.quit = true;
}

public static class Screen {
	/// <summary>
	/// A fixed 480, where Unity gives the current window's height.
	/// </summary>
	public const int height = 480;
}

public static class GUI {
	/// <summary>
	/// Records the texture's name and rectangle as text instead of drawing; the list is cleared
	/// each frame.
	/// </summary>
	public static void DrawTexture (Rect position, Texture image) => Engine.gui.Add (image.name + " " + position);
}

public static class GUILayout {
	public static void Label (string text) => Engine.gui.Add (text);
}

public static class Engine {
	public static Dictionary<string, Action> levels = new ();
	public static List<GameObject> objects = new ();
	public static HashSet<KeyCode> keys = new ();
	public static List<string> gui = new ();
	public static bool quit;
	internal static string next;
	static HashSet<(Collider2D, Collider2D)> touching = new ();

	public static void Frame () {
		if (next != null) {
			objects.Clear ();
			levels [Application.loadedLevelName = next] ();
			next = null;
		}
		Input.Step ();
		foreach (MonoBehaviour b in Active<MonoBehaviour> ().Where (b => !b.awoke)) {
			b.awoke = true;
			Send (b, "Awake");
		}
		foreach (MonoBehaviour b in Active<MonoBehaviour> ().Where (b => !b.started)) {
			b.started = true;
			if (Send (b, "Start") is IEnumerator routine)
				b.StartCoroutine (routine);
		}
		Broadcast ("FixedUpdate");
		foreach (Rigidbody2D body in Active<Rigidbody2D> ())
			body.transform.position += body.velocity * Time.deltaTime;
		Triggers ();
		Broadcast ("Update");
		foreach (MonoBehaviour b in Active<MonoBehaviour> ())
			b.StepCoroutines ();
		gui.Clear ();
		Broadcast ("OnGUI");
		Time.frameCount++;
	}

	public static void Click (Vector3 point) {
		foreach (Collider2D c in Active<Collider2D> ().Where (c => c.Touches (point, 0)))
			Send (c.gameObject, "OnMouseDown");
	}

	// Colliders on one layer that start to overlap, once until they part.
	static void Triggers () {
		// Needs neither a trigger flag nor a Rigidbody2D, unlike Unity, whose default layer
		// collision matrix also pairs different layers.
		HashSet<(Collider2D, Collider2D)> now = new ();
		foreach (Collider2D a in Active<Collider2D> ())
			foreach (Collider2D b in Active<Collider2D> ())
				if (a != b && a.gameObject.layer == b.gameObject.layer && a.Touches (b.transform.position, b.radius) && now.Add ((a, b)) && !touching.Contains ((a, b)))
					Send (a.gameObject, "OnTriggerEnter2D", b);
		touching = now;
	}

	static List<T> Active<T> () => objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<T> ()).ToList ();

	static void Send (GameObject o, string message, object argument = null) {
		foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour> ())
			Send (b, message, argument);
	}

	static void Broadcast (string message) {
		foreach (MonoBehaviour b in Active<MonoBehaviour> ().Where (b => b.enabled))
			Send (b, message);
	}

	static object Send (MonoBehaviour b, string message, object argument = null) {
		MethodInfo method = b.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		return method?.Invoke (b, BindingFlags.DoNotWrapExceptions, null, method.GetParameters ().Length > 0 ? new [] { argument } : null, null);
	}
}
