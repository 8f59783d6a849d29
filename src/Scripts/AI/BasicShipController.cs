using UnityEngine;

//This script is for player ships that are controlled by Input Axis
public class BasicShipController : MonoBehaviour
{
	SailingShip ship;
	
	void Start ()
	{
		ship = GetComponent<SailingShip> ();
	}

	void Update ()
	{
		// Both axes give -1..1, and turningfactor passes straight through to the ShipMover.
		ship.turningfactor = Input.GetAxis ("Horizontal");
		ship.sailfactor = Input.GetAxis ("Vertical");
	}
}
