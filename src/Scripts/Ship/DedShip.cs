using UnityEngine;

public class DedShip : MonoBehaviour {
	public bool sunk;
	public float v; // speed component in positive global y

	// Use this for initialization
	void Start () {
		sunk = false;
		v = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// Project in v direction
		transform.position += v * Time.deltaTime * Vector3.up;

		if( !sunk )
		{
			// Sinks with a downward acceleration of 4.8 units/s² until it is below -15.
			v -= 4.8f * Time.deltaTime; // 1/2 * g * t^2

			if( transform.position.y < -15 )
			{
				// Past -15 the wreck gets a random orientation and switches to a damped bob around
				// y = 0.
				transform.rotation = Random.rotation;
				sunk = true;
			}
		}
		else
		{
			// Simple harmonic oscillator
			v += 2.5f * -transform.position.y * Time.deltaTime; // omega^2 * x

			// Damp out roughly so you don't see it after 20 seconds or so
			v *= 1 - 3 * Time.deltaTime;
		}
	}
}
