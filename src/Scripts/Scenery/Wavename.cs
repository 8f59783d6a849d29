/*
 * Shows the wave title and the death message on a UI Text. newWave resets full opacity, which then
 * fades out over two seconds at 127.5 per second. Ded keeps its message fully opaque.
 */
using UnityEngine;
using UnityEngine.UI;


public class Wavename : MonoBehaviour {
	public float opacity;
	Text text;
	public bool ded;
	int wavenum;

	// Use this for initialization
	void Start () {
		ded = false;
		opacity = 255;
		text = GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
		if( opacity > 0 && !ded )
			opacity -= (1/2f)*255*Time.deltaTime;

		Color color = text.color;
		color.a = opacity / 255;
		text.color = color;
	}

	public void newWave( int num )
	{
		opacity = 255;
		wavenum = num;
		text.text = "Wave " + num;
	}

	public void Ded()
	{
		print("Ded");
		opacity = 255;
		ded = true;
		text.fontSize = 36;
		text.text = "YOU DIED\n\nYou survived to Wave " + wavenum
			+ ".\nPress Return to restart.";
	}
}
