/*
 * xUnit tests that play the levels through the stub engine in 0.02-second frames and check the
 * game by its objects' positions, headings, texts and fields. Load starts each test: it clears the
 * axes, seeds Random with the level index, registers the prefabs again and runs one frame, so
 * Start has been sent before any assert. A press made with Input.Press is only down in the next
 * frame, which Click runs at once; Face runs one frame after turning the player. Engine, Input and
 * Random are static, so the assembly attribute turns off parallel runs.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests {
	static GameObject Load (int level) {
		Input.axes.Clear ();
		UnityEngine.Random.InitState (level);
		Levels.Register ();
		Engine.Load (level);
		Engine.Run (0.02f);
		return GameObject.Find ("playership");
	}

	static GameObject Spawn (string prefab, Vector3 position) => (GameObject)Object.Instantiate (Resources.Load ("Prefabs/" + prefab), position, Quaternion.identity);

	static void Click () {
		Input.Press ("mouse 0");
		Engine.Run (0.02f);
	}

	static void Face (float angle) {
		GameObject.Find ("player").transform.localEulerAngles = new Vector3 (0, angle, 0);
		Engine.Run (0.02f);
	}

	/// <summary>
	/// Gives the signed turn between two headings, in [-180, 180): from 350 to 10 gives (10 - 350 +
	/// 540) % 360 - 180 = 20, and from 10 to 350 gives -20.
	/// </summary>
	static float Turned (float from, float to) => (to - from + 540) % 360 - 180;

	[Fact]
	public void TitleTurnsTheLongshipAndReturnStartsTheGame () {
		Load (0);
		Engine.Run (1);
		// Load's frame plus Run (1) make 51 frames, or 1.02 seconds of this level, by the time the
		// heading is read.
		Assert.Equal (5.1f, GameObject.Find ("longship").transform.eulerAngles.y, 1);
		Input.Press ("return");
		// A LoadLevel in this frame takes effect at the frame's end, so one frame is enough to
		// find the new level's objects.
		Engine.Run (0.02f);
		Assert.NotNull (GameObject.Find ("playership"));
		Assert.Null (GameObject.Find ("longship"));
	}

	[Fact]
	public void WindStartsAlongXAndDriftsByWholeDegrees () {
		Load (1);
		var global = Object.FindObjectOfType<GlobalState> ();
		Assert.InRange (Vector3.Angle (Vector3.right, global.wind), 0, 1.01f);
		float angle = 0;
		for (int i = 0; i < 500; i++) {
			Engine.Run (0.02f);
			angle = Vector3.Angle (Vector3.right, global.wind);
			// Each frame, the wind's angle from the x axis is expected to be a whole number of
			// degrees, to one decimal.
			Assert.Equal (MathF.Round (angle), angle, 1);
		}
		Assert.InRange (angle, 0.5f, 180);
		Assert.Equal (1, global.wind.magnitude, 3);
	}

	[Fact]
	public void WavesComeWhenFewAreLeftAndTheirTextFades () {
		var player = Load (1);
		var text = Object.FindObjectOfType<Text> ();
		Engine.Run (2);
		var enemies = GameObject.FindGameObjectsWithTag ("Respawn");
		Assert.Equal (2, enemies.Length);
		Assert.All (enemies, e => Assert.InRange ((e.transform.position - player.transform.position).magnitude, 1, 170));
		Assert.Equal ("Wave 2", text.text);
		Object.Destroy (enemies[0]);
		Engine.Run (1);
		Assert.InRange (text.color.a, 0.4f, 0.6f);
		Engine.Run (1.5f);
		Assert.Single (GameObject.FindGameObjectsWithTag ("Respawn"));
		Assert.True (text.color.a <= 0);
		Object.Destroy (enemies[1]);
		Engine.Run (2);
		Assert.Equal (4, GameObject.FindGameObjectsWithTag ("Respawn").Length);
		Assert.Equal ("Wave 3", text.text);
	}

	[Fact]
	public void MouseXTurnsTheViewAndVerticalWalksIt () {
		Load (1);
		var player = GameObject.Find ("player").transform;
		Input.axes["Mouse X"] = 22.5f;
		Engine.Run (0.02f);
		Input.axes["Mouse X"] = 0;
		Assert.Equal (45, player.localEulerAngles.y, 1);
		var start = player.localPosition;
		Input.axes["Vertical"] = 1;
		Engine.Run (0.02f);
		// The expected step is 0.1 along the 45 degree heading, which gives 0.1 × sin 45° ≈ 0.0707
		// on both x and z.
		Assert.Equal (0.0707f, (player.localPosition - start).x, 3);
		Assert.Equal (0.0707f, (player.localPosition - start).z, 3);
	}

	[Fact]
	public void DeckControlsShowTheirLabelsAndSteerTheShip () {
		var ship = Load (1);
		var clickables = ship.GetComponent<Clickables> ();
		Renderer Label (string control) => GameObject.Find (control).transform.Find ("label").GetComponent<Renderer> ();
		Assert.True (Label ("speedup").enabled);
		Assert.Matches ("^\\w+ the \n\\w+$", Label ("speedup").GetComponent<TextMesh> ().text);
		Assert.False (Label ("turnLeft").enabled);
		var player = GameObject.Find ("player").transform;
		// This moves the player one unit behind the 45 degree heading, so raisesail at Ring (45)
		// is then 0.7 + 1 = 1.7 units ahead, where its label is expected to be hidden.
		var back = Quaternion.Euler (0, 225, 0) * Vector3.forward;
		player.localPosition += back;
		Face (45);
		Assert.False (Label ("raisesail").enabled);
		Click ();
		Engine.Run (1);
		Assert.Equal ((0f, 0f, 1f), (clickables.rowSpeed, clickables.steer, clickables.sailPos));
		var mover = ship.GetComponent<ShipMover> ();
		float spead = mover.spead;
		player.localPosition -= back;
		Face (0);
		Click ();
		Engine.Run (1);
		Assert.True (mover.spead < spead - 0.2f);
		Face (270);
		Click ();
		float heading = ship.transform.eulerAngles.y;
		Engine.Run (2);
		// turnLeft at 270 degrees is expected to lower the heading, and Turned keeps a wrap past 0
		// from reading as a large positive turn.
		Assert.True (Turned (heading, ship.transform.eulerAngles.y) < -0.1f);
		Face (90);
		Click ();
		Click ();
		Engine.Run (1);
		heading = ship.transform.eulerAngles.y;
		Engine.Run (2);
		Assert.True (Turned (heading, ship.transform.eulerAngles.y) > 0.1f);
	}

	[Fact]
	public void HornAddsThreeStrengthUpToTheMaximumOnceInTenSeconds () {
		var ship = Load (1).GetComponent<Ship> ();
		Face (135);
		ship.strength = 19;
		Click ();
		// 19 + 3 stops at the maximum of 20.
		Assert.Equal (20, ship.strength);
		Engine.Run (5);
		ship.strength = 10;
		// About 5 seconds after the first blow, the horn is expected to have no effect and to be
		// hidden.
		Click ();
		Assert.Equal (10, ship.strength);
		Assert.False (GameObject.Find ("horn").GetComponent<Renderer> ().enabled);
		Engine.Run (5);
		foreach (var enemy in GameObject.FindGameObjectsWithTag ("Respawn"))
			Object.Destroy (enemy);
		ship.strength = 10;
		// This click comes 502 frames, or 10.04 seconds, after the first, and 10 + 3 = 13.
		Click ();
		Assert.Equal (13, ship.strength);
	}

	[Fact]
	public void EnemyHeadsForThePlayerAndStopsWhileFightingOrWithoutTarget () {
		var player = Load (1);
		var enemy = Spawn ("aiship", new Vector3 (40, 0, 0));
		var mover = enemy.GetComponent<ShipMover> ();
		Engine.Run (3);
		// 8 is the speed the aiship prefab was registered with.
		Assert.Equal (8, mover.spead);
		// A heading from 180 to 359 points the enemy toward negative x, where the player was
		// built.
		Assert.InRange (enemy.transform.eulerAngles.y, 180, 359);
		Assert.InRange ((enemy.transform.position - player.transform.position).magnitude, 0, 30);
		enemy.GetComponent<Ship> ().FightingWith = player;
		Engine.Run (0.02f);
		Assert.Equal (0, mover.spead);
		enemy.GetComponent<Ship> ().FightingWith = null;
		Object.Destroy (player);
		Engine.Run (0.02f);
		Assert.Equal (0, mover.spead);
	}

	[Fact]
	public void ShipsOfTwoTeamsFightUntilOneSinksAndLeavesAWreck () {
		var player = Load (1);
		var ship = player.GetComponent<Ship> ();
		// At 5 units apart the two trigger spheres of radius 3 overlap, since 5 < 3 + 3.
		var enemy = Spawn ("aiship", player.transform.position + new Vector3 (5, 0, 0));
		var ally = Spawn ("aiship", new Vector3 (100, 0, 100)).GetComponent<Ship> ();
		// These two enemies of the same team overlap at 1 unit, and they are expected not to
		// fight.
		Spawn ("aiship", new Vector3 (101, 0, 100));
		Engine.Run (0.1f);
		Assert.Same (enemy, ship.FightingWith);
		Assert.Same (player, enemy.GetComponent<Ship> ().FightingWith);
		Assert.Null (ally.FightingWith);
		Engine.Run (3);
		Assert.False (enemy);
		Assert.NotNull (GameObject.Find ("dedship(Clone)"));
		Assert.InRange (ship.strength, 1, 19);
		var position = player.transform.position;
		Engine.Run (1);
		Assert.True ((player.transform.position - position).magnitude > 0.1f);
	}

	[Fact]
	public void ShipShowsItsStrengthAndShieldsAndRegainsUpToTheMaximum () {
		Load (0);
		var enemy = Spawn ("aiship3", default);
		var ship = enemy.GetComponent<Ship> ();
		ship.strength = 6;
		Engine.Run (0.02f);
		Assert.Equal ("6", enemy.transform.Find ("hovertext").Find ("text").GetComponent<TextMesh> ().text);
		var shields = enemy.transform.Find ("shields").gameObject.GetComponentsInChildren<Renderer> ().Select (r => r.enabled);
		// In tree order, pair0, pair1, pair1a and pair2 are on and the last three are off at
		// strength 6 of 12.
		Assert.Equal (new[] { true, true, true, true, false, false, false }, shields);
		// 12 is the aiship3 prefab's maximum.
		Engine.Run (60);
		Assert.Equal (12, ship.strength);
	}

	[Fact]
	public void SunkPlayerReadsYouDiedAndReturnRestarts () {
		var player = Load (1);
		Engine.Run (2);
		player.GetComponent<Ship> ().strength = 1;
		Spawn ("aiship3", player.transform.position).GetComponent<Ship> ().strength = 100;
		Engine.Run (3);
		Assert.False (player);
		var text = Object.FindObjectOfType<Text> ();
		Assert.Equal ("YOU DIED\n\nYou survived to Wave 2.\nPress Return to restart.", text.text);
		Engine.Run (5);
		Assert.True (text.color.a > 0);
		Input.Press ("return");
		Engine.Run (0.02f);
		// Return reloads the level with a fresh ship of strength 20, and the new wave text is
		// looked up again.
		Assert.Equal (20, GameObject.Find ("playership").GetComponent<Ship> ().strength);
		Assert.Equal ("Wave 1", Object.FindObjectOfType<Text> ().text);
	}

	[Fact]
	public void SailingShipTurnsByHorizontalAndGoesFasterWithTheWind () {
		var ship = Load (2);
		var mover = ship.GetComponent<ShipMover> ();
		Input.axes["Vertical"] = 1;
		// With Vertical held, a heading of 90 degrees is expected to give speed 1 and a heading of
		// 270 to give speed 0.
		ship.transform.eulerAngles = new Vector3 (0, 90, 0);
		Engine.Run (0.04f);
		float withTheWind = mover.spead;
		ship.transform.eulerAngles = new Vector3 (0, 270, 0);
		Engine.Run (0.02f);
		Assert.Equal (1, withTheWind, 1);
		Assert.Equal (0, mover.spead, 1);
		Input.axes["Vertical"] = 0;
		ship.transform.eulerAngles = new Vector3 (0, 90, 0);
		Engine.Run (0.04f);
		Assert.Equal (0, mover.spead, 1);
		Input.axes["Horizontal"] = 1;
		Engine.Run (1);
		Input.axes["Horizontal"] = 0;
		Engine.Run (0.02f);
		float heading = ship.transform.eulerAngles.y;
		Engine.Run (1);
		// Holding Horizontal at 1 for one second is expected to lower the heading by over half a
		// degree, and the heading then holds once the axis is released.
		Assert.True (Turned (90, heading) < -0.5f);
		Assert.Equal (heading, ship.transform.eulerAngles.y, 1);
	}

	[Fact]
	public void CompassNeedleKeepsItsHeadingWhileTheShipTurns () {
		var ship = Load (1);
		ship.transform.eulerAngles = new Vector3 (0, 90, 0);
		Engine.Run (0.02f);
		Assert.Equal (0, GameObject.Find ("needle").transform.eulerAngles.y, 1);
	}

	[Fact]
	public void WreckSinksBelowFifteenThenComesBackDamped () {
		Load (0);
		var wreck = Spawn ("dedship", default).transform;
		float lowest = 0;
		for (int i = 0; i < 200; i++) {
			Engine.Run (0.1f);
			lowest = Math.Min (lowest, wreck.position.y);
		}
		Assert.InRange (lowest, -30, -15);
		Assert.InRange (wreck.position.y, -1, 1);
	}
}
