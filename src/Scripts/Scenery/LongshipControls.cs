using UnityEngine;

public class LongshipControls : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Spins 0.1 degree about y per frame, which is 6 degrees a second at 60 fps.
		transform.eulerAngles += new Vector3(0,0.1f,0);
	}
}
