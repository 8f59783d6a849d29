using UnityEngine;

public class Compass : MonoBehaviour {
	Transform needle;

	// Use this for initialization
	void Start () {
		needle = transform.Find("needle");
	}
	
	// Update is called once per frame
	void Update () {
		// The needle gets the same world rotation every frame, so it ignores how the parent turns.
		needle.eulerAngles = Vector3.forward;
	}
}
