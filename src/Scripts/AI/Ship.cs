using UnityEngine;
using System;

public class Ship : MonoBehaviour
{
	public int team;
	public int strength;
	public int maxStrength;
	public GameObject FightingWith = null;
	/// <summary>
	/// Every trigger this enters must carry a Ship component, since its team is read without a
	/// check; only the latest enemy entered is kept.
	/// </summary>
	void OnTriggerEnter (Collider other)
	{
		//if the ship i collide with belongs to another team, fight it!
		if (this.team != other.gameObject.GetComponent<Ship>().team ) {
			FightingWith = other.gameObject;
		}
	}

	//Sets the visibility on the shields
	void SetVisible (Transform t, bool visible)
	{
		var children = t.gameObject.GetComponentsInChildren<Renderer> (); //get all children objects with renderer
		foreach (var r in children) { //set visibility
			r.enabled = visible;//boolean value true or false, visible (strength >= enemynumofsomekind according to ratio)
		} 
	}

	void Update ()
	{
		// Regains about 0.3 strength per second on average, never past maxStrength.
		if (strength < maxStrength) {
			if (UnityEngine.Random.value < 0.3 * Time.deltaTime) {
				strength += 1;
			}
		}
		//Update text
		Transform hovertext = transform.Find ("hovertext");
		if (hovertext) {
			hovertext.Find ("text").GetComponent<TextMesh> ().text = strength.ToString ();
		}
		//Update shieldposition
		Transform shields = transform.Find ("shields");
		if (shields) {
			SetVisible(shields.Find ("pair0"), strength >= 1 );
			// Integer division sets the thresholds: with maxStrength 12 the pairs appear at 1, 2,
			// 4, 6, 8, 10 and 12.
			SetVisible(shields.Find ("pair1"), strength >= 1 * maxStrength / 6);
			SetVisible(shields.Find ("pair1a"), strength >= 2 * maxStrength / 6);
			SetVisible(shields.Find ("pair2"), strength >= 3 * maxStrength / 6);
			SetVisible(shields.Find ("pair2a"), strength >= 4 * maxStrength / 6);
			SetVisible(shields.Find ("pair3"), strength >= 5 * maxStrength / 6);
			SetVisible(shields.Find ("pair3a"), strength >= 6 * maxStrength / 6);
		}
	}
}
