using UnityEngine;
using System;

public class ShipMover : MonoBehaviour
{
	public float spead = 0;//if spead not 0 we are moving
	public float turningfactor = 0;
	Ship ship;
	public bool player = false;
	// Use this for initialization
	void Start ()
	{
		ship = GetComponent<Ship> ();
	}

	// Update is called once per frame
	void FixedUpdate ()
	{
		//If we are not fighting, do everything as usual
		if (ship.FightingWith == null) {
			// Turn rate scales with spead - 1, so at spead 1 the ship does not turn and below 1
			// the turn direction is reversed.
			Vector3 movement = transform.forward * spead * Time.fixedDeltaTime;
			//velocity is dependent of turnspeed to die down when we are not turning actively, for the ai no implicit torque when we are goingslowly
			float turnvelocity = (spead - 1) * turningfactor * Time.fixedDeltaTime;
			transform.position += movement;
			transform.eulerAngles += new Vector3 (0, turnvelocity, 0);
		} else if (UnityEngine.Random.value < 10 * Time.deltaTime) {//instead of reducing hp every frame with fighintwith we multiply the deltaTime with 10, so no change occurs when we decreasehp on frames before
			ship.strength = ship.strength - 1;
			if (ship.strength <= 0) {
				// The wreck takes this ship's current pose.
				GameObject.Instantiate (Resources.Load ("Prefabs/dedship"), transform.position, transform.rotation); 
				if (ship.team == 1) { // Player ship
					// A player death needs a Wavename in the scene.
					GameObject.FindObjectOfType<Wavename>().Ded();
					// Destroy only takes effect at the end of the frame, so transform is still
					// readable for the prefab below.
					GameObject.Destroy (gameObject);
					GameObject.Instantiate (Resources.Load ("Prefabs/Ded"), transform.position + 4.5f * Vector3.up, transform.rotation); // Player ship	
				} else {
					GameObject.Destroy (gameObject);
				}
			}
		}
	}
}
