/*
 * Keeps a label upright and facing the camera, and shows it on demand. Show toggles the renderer
 * when mouseover is set. For jargon labels it also draws a new random phrase whenever the label
 * was hidden last frame.
 */
using UnityEngine;

public class Billboard : MonoBehaviour {

	public bool mouseover;
	public bool jargon;
	
	bool shown;

	string[] verbs = {
		"Bilge",
		"Oftcrowd",
		"Stay",
		"Aloof",
		"Lower",
		"Raise",
		"Offset",
		"Discombobulate",
		"Belay",
		"Sift",
		"Overman",
		"Swab",
		"Abaft",
		"Avast",
		"Batten",
		"Sponson",
		"Stow",
	};

	string[] prefixes = {
		"Over",
		"Aft",
		"Main",
		"Daub",
		"Side",
		"Rudder",
		"Bait",
		"Boat",
		"Bob",
		"Axe",
		"Pen",
		"Sheet",
		"Spin",
		"Stow",
	};

	string[] suffixes = {
		"mantle",
		"hindler",
		"stay",
		"sail",
		"sail",
		"mast",
		"chain",
		"heads",
		"beam",
		"brow",
		"stern",
		"bow",
		"dog",
		"sheet",
		"drift",
	};

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 pdif = Camera.main.transform.position - transform.position;
		// Zeroing x and z leaves only the height difference, so LookAt aims at a point level with
		// the label and the label turns only about the vertical axis. The 180 degree turn then
		// puts its front toward the camera.
		pdif.x = pdif.z = 0;
		transform.LookAt(Camera.main.transform.position - pdif);
		transform.Rotate(0,180,0);

		// Records last frame's visibility, so Show picks a new phrase only on a hidden-to-shown
		// change.
		shown = gameObject.GetComponent<Renderer>().enabled;
	}
	
	public void Show( bool show )
	{
		if( mouseover )
		{
			gameObject.GetComponent<Renderer>().enabled = show;
		}

		if( show && !shown && jargon )
		{
			GetComponent<TextMesh>().text = string.Format("{0} the \n{1}{2}",
			    verbs[Random.Range(0,verbs.Length)],
			    prefixes[Random.Range(0,prefixes.Length)],
			    suffixes[Random.Range(0,suffixes.Length)]);
		}
	}
}
