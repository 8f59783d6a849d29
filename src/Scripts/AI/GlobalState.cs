using UnityEngine;

public class GlobalState : MonoBehaviour {
	public Vector3 wind;
	// Use this for initialization
	void Start () {
		wind = Vector3.right;
	}
	
	// Update is called once per frame
	void Update () {
		// Two independent 5*deltaTime chances per frame let the wind drift one degree either way.
		if( Random.value < (5 * Time.deltaTime) )
		{
			wind = (Quaternion.AngleAxis(1,Vector3.up) * wind);
		}

		if( Random.value < (5 * Time.deltaTime) )
		{
			wind = (Quaternion.AngleAxis(-1,Vector3.up) * wind);
		}
	}
}
