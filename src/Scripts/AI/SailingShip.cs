/*
 * Turns the ship's heading relative to the wind into speed. Each physics step it writes
 * ShipMover's speed, and it passes turning straight through to ShipMover.
 */
using UnityEngine;

public class SailingShip : MonoBehaviour
{
	ShipMover mover;
	GlobalState global;
	
	public float turningfactor {
		get { return mover.turningfactor;}
		set { mover.turningfactor = value;}
	}
	public float rowingspeed;
	public float sailfactor;
	void Start ()
	{
		mover = GetComponent<ShipMover> ();
		global = GameObject.Find ("Global").GetComponent<GlobalState> ();
	}

	void FixedUpdate ()
	{
		// This is the cosine of the angle between bow and wind, mapped to 0..1. Sailing downwind
		// gives 1, crosswind 0.5 and straight into the wind 0.
		float newsailfactor = (Vector3.Dot (transform.forward, global.wind) / transform.forward.magnitude / global.wind.magnitude + 1) / 2;
		mover.spead = rowingspeed + sailfactor * newsailfactor * global.wind.magnitude;
	}
}
