/*
 * Steers a ship toward a target object, by default the one named playership, by setting
 * ShipMover's speed and turning each physics step. While the Ship component reports a fight, or
 * the target is gone, it stops the ship instead.
 */
using UnityEngine;

//This script is for ships controlled by the AI
public class ShipAI : MonoBehaviour
{
	public float aispead;
	ShipMover mover;
	Ship ship;
	public float maxaiturnfactor;
	public float aiturnfactordamping;//Constants
	public GameObject Target;
	void Start ()
	{
		mover = GetComponent<ShipMover> ();
		ship = GetComponent<Ship> ();
		Target = GameObject.Find ("playership");
	}

	void FixedUpdate ()
	{
		// A destroyed target tests false through Unity's object check, so the ship halts once its
		// target is gone.
		if(ship.FightingWith != null || !Target)
		{
			mover.spead = 0;
		} else {
			// Turn sign follows the side the target lies on (localT.x). The size is the angle off
			// the bow in degrees times the damping, capped at maxaiturnfactor: 40 degrees with
			// damping 0.05 gives 2.
			Vector3 T = Target.transform.position - transform.position;
			Vector3 localT = transform.InverseTransformDirection (T); // transforms T from global coordinates to local coordinates
			mover.spead = aispead; 
			//ai turns damp in an attemp to remove the noodlesnake 
			mover.turningfactor = Mathf.Sign (localT.x) * Mathf.Min (maxaiturnfactor, aiturnfactordamping * Mathf.Rad2Deg * Mathf.Acos (localT.z / Mathf.Sqrt (localT.z * localT.z + localT.x * localT.x)));
		}
	}
	void setToClosestTarget ()
	{
		// Picks the nearest ship of another team. Ties keep the first found, and with no enemies
		// Target is left unchanged.
		float distance = float.MaxValue;
		foreach (var go in GameObject.FindGameObjectsWithTag("Ship")) {
			if (go.GetComponent<Ship> () == null || go.GetComponent<Ship> ().team == ship.team) {
				continue;
			}
			var d = (go.transform.position - transform.position).magnitude;
			if (d < distance) {
				Target = go;
				distance = d;
			}
		}

	}

	void setToWeakestTarget ()
	{
		// Same team filter as above, but picks the lowest strength instead of the shortest
		// distance.
		int weakest = int.MaxValue;
		foreach (var go in GameObject.FindGameObjectsWithTag("Ship")) {
			if (go.GetComponent<Ship> () == null || go.GetComponent<Ship> ().team == ship.team) {
				continue;
			}
			var s = go.GetComponent<Ship> ().strength;
			if (s < weakest) {
				Target = go;
				weakest = s;
			}
		}
	}
}
