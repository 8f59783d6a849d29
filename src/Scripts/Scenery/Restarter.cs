using UnityEngine;

public class Restarter : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown ("return")) {
			// Loads scene index 1 from the build settings.
			Application.LoadLevel(1);
		}
	}
}
