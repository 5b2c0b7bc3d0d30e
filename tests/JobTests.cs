/*
 * xUnit checks that play the levels Program registers frame by frame and assert on visibility,
 * positions, flashlight battery, points and the recorded GUI calls. Every test calls Load before
 * playing, because the engine keeps its objects, keys, quit flag and frame count in static fields
 * shared between tests. The helpers look objects up by name in the current level, and since Hold
 * rounds seconds to 0.02 s frames, timings are checked just either side of a threshold or within
 * 0.2 through Near.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Program;
using static UnityEngine.KeyCode;

public class JobTests {

	static void Load (string level = "Nivel 1") {
		Engine.quit = false;
		// Twenty-five frames with no keys release anything an earlier test held and let its eased
		// axes, falling 0.06 a frame, settle before the level is rebuilt.
		Hold (0.5f);
		Register ();
		Application.LoadLevel (level);
		// One frame loads the level and runs Awake, Start and the first updates.
		Engine.Frame ();
	}

	/// <summary>
	/// First throws if no object has the name; among duplicates the earliest made wins.
	/// </summary>
	static GameObject Find (string name) => Engine.objects.First (o => o.name == name);

	static bool Shown (string name) => Find (name).activeInHierarchy;

	static Vector3 At (string name) => Find (name).transform.position;

	static string Facing () => Find ("model").transform.lookingAt.gameObject.name;

	static FlashLight Light () => Find ("flashlight").GetComponent<FlashLight> ();

	static float Fade () => Find ("fade").GetComponent<SpriteRenderer> ().color.a;

	static void Near (float expected, float actual) => Assert.InRange (actual, expected - 0.2f, expected + 0.2f);

	[Fact]
	public void StartScreenPlaysTheMovie () {
		Load ("Inicio");
		GameObject screen = Find ("screen");
		Assert.Same (screen.GetComponent<StartScreen> ().movie, screen.GetComponent<Renderer> ().material.mainTexture);
		Assert.Equal (new [] { "True" }, Engine.gui);
	}

	[Fact]
	public void ContinueButtonShowsAfterEightSeconds () {
		Load ("Inicio");
		// Checked at 7.9 s and 8.1 s, just either side of eight seconds.
		Hold (7.9f);
		Assert.False (Shown ("boton"));
		Hold (0.2f);
		Assert.True (Shown ("boton"));
	}

	[Fact]
	public void OnlyAClickOnTheShownButtonLoadsIntro () {
		Load ("Inicio");
		// This click comes while the button is hidden, so the level must stay Inicio.
		Engine.Click (new Vector3 (0, -2));
		Hold (8.1f);
		Assert.Equal ("Inicio", Application.loadedLevelName);
		Engine.Click (new Vector3 (0, -2));
		Hold (0.1f);
		Assert.Equal ("Intro", Application.loadedLevelName);
	}

	[Fact]
	public void IntroLoadsTheLevelAfterFourSeconds () {
		Load ("Intro");
		Hold (3.9f);
		Assert.Equal ("Intro", Application.loadedLevelName);
		Hold (0.2f);
		Assert.Equal ("Nivel 1", Application.loadedLevelName);
	}

	[Fact]
	public void RoundStartsAndTheScreenClears () {
		Load ();
		Near (100, Light ().BatteryLife);
		Assert.True (Shown ("minimap") && Shown ("battery1"));
		Near (1, Fade ());
		Hold (1);
		Assert.True (Fade () <= 0);
	}

	[Fact]
	public void WalkingTurnsTheModelAndEasesInUnlessRaw () {
		Load ();
		Hold (0.2f, RightArrow);
		Near (0.15f, At ("player").x);
		Hold (1);
		Assert.Equal ("lookRight", Facing ());
		Find ("player").GetComponent<Player> ().useRawInput = true;
		Hold (0.2f, LeftArrow);
		Near (-0.15f, At ("player").x);
		Assert.Equal ("lookLeft", Facing ());
	}

	[Fact]
	public void EscapeQuits () {
		Load ();
		Hold (0.1f, Escape);
		Assert.True (Engine.quit);
	}

	[Fact]
	public void FlashLightDrainsAndNarrows () {
		Load ();
		Hold (2);
		Near (90, Light ().BatteryLife);
		Near (40, Light ().light.spotAngle);
	}

	[Fact]
	public void BatteryPickupChargesAndComesBackOnRestart () {
		Load ();
		Hold (1, RightArrow);
		Near (125, Light ().BatteryLife);
		Assert.False (Shown ("battery1"));
		// Emptying the battery forces a loss, and the restart brings the picked battery back.
		Light ().BatteryLife = 0;
		Hold (1.1f);
		Assert.True (Shown ("battery1"));
	}

	[Fact]
	public void SuperChargeFillsToTheCap () {
		Load ();
		Hold (1, DownArrow);
		Assert.InRange (Light ().BatteryLife, 145, 150);
		Assert.False (Shown ("supercharge"));
	}

	[Fact]
	public void EachEntryToTheKeyCountsAPoint () {
		Load ();
		Hold (1, UpArrow);
		Hold (1, DownArrow);
		// Up enters the key, down leaves it, up enters again: two entries, two points, and the key
		// stays shown.
		Hold (1.2f, UpArrow);
		Assert.Equal (2, Points (Find ("gameManager").GetComponent<GameManager> ()));
		Assert.True (Shown ("key"));
	}

	[Fact]
	public void EnemiesMoveTowardTheirAngle () {
		Load ();
		Hold (2);
		Near (-10, At ("enemy1").x);
		Near (-6, At ("enemy2").y);
	}

	[Fact]
	public void EnemyHitTakesFortyAndPlaysTheSound () {
		StringWriter output = new ();
		Console.SetOut (output);
		Load ();
		Hold (1, RightArrow);
		Hold (7);
		Near (50, Light ().BatteryLife);
		Assert.Contains ("sound: hit", output.ToString ());
	}

	[Fact]
	public void LosingByDrainOrHitFadesToBlackAndRestarts () {
		Load ();
		// A battery of 100 draining 5 per second runs out after 20 s, so 20.1 s is just past it.
		Hold (20.1f);
		Assert.True (Shown ("gameOver") && !Shown ("minimap"));
		Hold (1.1f);
		Assert.False (Shown ("gameOver"));
		Near (99, Light ().BatteryLife);
		Load ();
		Hold (1, RightArrow);
		Light ().BatteryLife = 65;
		Hold (6.5f);
		Assert.True (Shown ("gameOver"));
	}

	[Fact]
	public void AtomWinsAndRestarts () {
		Load ();
		Hold (2.2f, RightArrow);
		Light ().BatteryLife = 0;
		Hold (0.5f, RightArrow);
		Assert.False (Shown ("youWin"));
		Hold (3.4f, RightArrow);
		Assert.True (Shown ("youWin"));
		Hold (1.2f);
		Assert.False (Shown ("youWin"));
		Assert.Equal (0, At ("player").x);
	}

	[Fact]
	public void MinimapPlacesTheMarkers () {
		Load ();
		// The strings follow the Rect format (x, y, width, height), with x and y to one decimal at
		// most.
		Assert.Contains ("playerMarker (558, 58, 5, 5)", Engine.gui);
		Assert.Contains ("atomMarker (603, 55, 10, 10)", Engine.gui);
		Assert.Contains ("enemyMarker (486.1, 28, 5, 5)", Engine.gui);
	}

	[Fact]
	public void ParticlesDrawInTheForeground () {
		Load ();
		Assert.Equal ("Foreground", Find ("particles").GetComponent<Renderer> ().sortingLayerName);
	}
}
