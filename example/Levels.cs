// The host's part of Unity: the prefabs and the levels of the game, built in code.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Levels {
	/// <summary>
	/// The player's eye height on the deck; Ring places the controls around it, and Game puts the
	/// player object there.
	/// </summary>
	static readonly Vector3 eye = new Vector3 (0, 2, 0);

	/// <summary>
	/// Each test calls this again: prefab paths are overwritten, and the Clear keeps the level
	/// indices at 0 Title, 1 Game, 2 Sailing, the numbers Engine.Load takes.
	/// </summary>
	public static void Register () {
		Enemy ("aiship", 5, 8);
		Enemy ("aiship2", 8, 7);
		Enemy ("aiship3", 12, 6);
		// Make adds each new object to the scene, and Resources.Register takes the prefab's whole
		// tree out again, so prefabs get no messages.
		Resources.Register ("Prefabs/dedship", Make ("dedship").AddComponent<DedShip> ().gameObject);
		Resources.Register ("Prefabs/Ded", Make ("Ded"));
		Engine.levels.Clear ();
		Engine.levels.AddRange (new Action[] { Title, Game, Sailing });
	}

	static GameObject Make (string name, Transform parent = null, Vector3 position = default) {
		var g = new GameObject (name);
		g.transform.parent = parent;
		g.transform.localPosition = position;
		return g;
	}

	/// <summary>
	/// The Renderer is needed because the host shows a TextMesh only while the Renderer on its
	/// object is enabled.
	/// </summary>
	static TextMesh Label (string name, Transform parent, Vector3 position = default) {
		var g = Make (name, parent, position);
		g.AddComponent<Renderer> ();
		return g.AddComponent<TextMesh> ();
	}

	/// <summary>
	/// Trigger spheres of radius 3 make two hulls that are under 6 units apart touch, and the
	/// shield test reads the seven shield children in this order.
	/// </summary>
	static GameObject Hull (string name, int team, int strength) {
		var g = Make (name);
		var ship = g.AddComponent<Ship> ();
		ship.team = team;
		ship.strength = ship.maxStrength = strength;
		g.AddComponent<ShipMover> ();
		var collider = g.AddComponent<Collider> ();
		collider.isTrigger = true;
		collider.radius = 3;
		Label ("text", Make ("hovertext", g.transform, new Vector3 (0, 6, 0)).transform);
		var shields = Make ("shields", g.transform).transform;
		foreach (var pair in new[] { "pair0", "pair1", "pair1a", "pair2", "pair2a", "pair3", "pair3a" })
			Make (pair, shields).AddComponent<Renderer> ();
		return g;
	}

	/// <summary>
	/// Team 2 opposes the player's team 1, and the tests count enemies by the Respawn tag.
	/// </summary>
	static void Enemy (string name, int strength, float speed) {
		var g = Hull (name, 2, strength);
		g.tag = "Respawn";
		var ai = g.AddComponent<ShipAI> ();
		ai.aispead = speed;
		ai.maxaiturnfactor = 10;
		ai.aiturnfactordamping = 0.5f;
		Resources.Register ("Prefabs/" + name, g);
	}

	/// <summary>
	/// A sphere of radius 0.2 for Physics.Raycast to hit, with a Billboard label child.
	/// </summary>
	static GameObject Control (string name, Transform parent, Vector3 position) {
		var g = Make (name, parent, position);
		g.AddComponent<Collider> ().radius = 0.2f;
		var billboard = Label ("label", g.transform).gameObject.AddComponent<Billboard> ();
		billboard.mouseover = billboard.jargon = true;
		return g;
	}

	// On the ring around the eye, turning right from straight ahead
	static Vector3 Ring (float angle) => eye + Quaternion.Euler (0, angle, 0) * new Vector3 (0, 0, 0.7f);

	static GameObject Stage (GameObject ship) {
		Make ("Global").AddComponent<GlobalState> ();
		ship.AddComponent<SpawnShips> ();
		var wave = Make ("wavename");
		wave.AddComponent<Text> ().text = "Wave 1";
		wave.AddComponent<Wavename> ();
		Make ("restarter").AddComponent<Restarter> ();
		return ship;
	}

	public static void Title () {
		Make ("longship").AddComponent<LongshipControls> ();
		Make ("restarter").AddComponent<Restarter> ();
	}

	public static void Game () {
		var ship = Stage (Hull ("playership", 1, 20));
		ship.AddComponent<Clickables> ();
		var t = ship.transform;
		Make ("spinwheel", Make ("helmwheel", t).transform);
		Make ("axe", Make ("speedthing", t).transform);
		Make ("sail", t, new Vector3 (0, 3, 0));
		Make ("windsail", t, new Vector3 (0, 8, 0));
		Make ("needle", Make ("compass", t, new Vector3 (0, 1.5f, -1.5f)).AddComponent<Compass> ().transform);
		Control ("speedup", t, Ring (0));
		Control ("raisesail", t, Ring (45));
		Control ("turnRight", t, Ring (90));
		// The blowhorn control takes the stick's own position, and its viking count sits 0.3 above
		// it.
		var horn = Make ("hornOnStick", t, Ring (135)).transform;
		Make ("horn", horn).AddComponent<Renderer> ();
		Label ("text", Make ("vikingcount", Control ("blowhorn", horn, default).transform, new Vector3 (0, 0.3f, 0)).transform);
		Control ("slowdown", t, Ring (180));
		Control ("turnLeft", t, Ring (270));
		Control ("lowersail", t, Ring (315));
		// The levels add no other Camera, so Camera.main finds this one.
		Make ("Rig", Make ("player", t, eye).AddComponent<FPSCamera> ().transform).AddComponent<Camera> ();
	}

	public static void Sailing () {
		var ship = Stage (Hull ("playership", 1, 20));
		ship.AddComponent<SailingShip> ();
		ship.AddComponent<BasicShipController> ();
	}
}
