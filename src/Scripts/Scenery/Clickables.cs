/*
 * Runs the on-deck ship controls. A short ray from the screen centre picks a control object by
 * name, and a click nudges that control's target value. Every frame the live values ease toward
 * their targets. The eased values drive the visible wheel, lever, sail and horn, then set
 * ShipMover's speed and turning. Labels under the looked-at object are shown only after all of
 * this ship's own labels are hidden.
 */
using UnityEngine;

public class Clickables : MonoBehaviour {
	Ray ray;
	RaycastHit hit;
	Ship shipStats;
	ShipMover mover;
	GlobalState global;
	public float maxSpeed = 1.5f;
	public float maxTurn = 1.5f;
	public float rowSpeed, sailPos = 1f, sailEffect = 0.5f, steer;
	float targetRowSpeed, targetSailPos = 1f, targetSteer, targetSailEffect = 0.5f;

	/// <summary>
	/// Starts at -10 so the horn's 10 second cooldown has already passed at start.
	/// </summary>
	float rallyTime = -10;

	void Start () {
	    rallyTime = -10;
		mover = GetComponent<ShipMover>();
		shipStats = GetComponent<Ship>();
		global = GameObject.Find("Global").GetComponent<GlobalState>();
	}
	
	// Update is called once per frame
	void Update () {
		Billboard[] billboards =  GetComponentsInChildren<Billboard>();
		foreach( Billboard b in billboards )
		{
			b.Show(false);
		}

		ray = Camera.main.ViewportPointToRay(new Vector3(0.5f,0.5f,0));

		// Only hits within 1 unit count, so the player must stand right at a control.
		if( Physics.Raycast(ray,out hit) && hit.distance < 1 )
		{
			// We're controlling the ship, fool!
			if( hit.collider.gameObject == this.gameObject )
			{
				return;
			}

			Billboard[] boards = hit.collider.gameObject.GetComponentsInChildren<Billboard>();
			foreach( Billboard b in boards )
			{
				b.Show(true);
			}

			if( Input.GetMouseButtonDown(0) )
			{
				switch( hit.collider.gameObject.name )
				{
				case "turnLeft":
					targetSteer -= 0.2f;
					break;
				case "turnRight":
					targetSteer += 0.2f;
					break;
				case "speedup":
					targetRowSpeed += 0.2f;
					break;
				case "slowdown":
					targetRowSpeed -= 0.2f;
					break;
				case "raisesail":
					targetSailPos -= 0.1f;
					break;
				case "lowersail":
					targetSailPos += 0.1f;
					break;
				case "blowhorn":
				    // The horn adds 3 strength, capped at maxStrength, at most once every 10
				    // seconds.
				    if (rallyTime + 10 < Time.time) {
					    shipStats.strength += 3;
					    if (shipStats.strength > shipStats.maxStrength) {
						    shipStats.strength = shipStats.maxStrength;
					    }
					    rallyTime = Time.time;
				    }
				    break;
				}
			}
		}
		
		if( targetRowSpeed > 1 )
			targetRowSpeed = 1;
		if( targetRowSpeed < -1 )
			targetRowSpeed = -1;
		if( targetSailPos < 0 )
			targetSailPos = 0;
		if( targetSailPos > 1 )
			targetSailPos = 1;
		if( targetSteer > 1 )
			targetSteer = 1;
		if( targetSteer < -1 )
			targetSteer = -1;

		// Angle between wind and bow over 180: 0 with the bow pointing along the wind, 1 with it
		// pointing against the wind.
		targetSailEffect = Vector3.Angle(global.wind,transform.forward)/180;

		// Each value closes 10*deltaTime of the gap to its target per frame; at 60 fps that is a
		// sixth of the gap.
		rowSpeed += (targetRowSpeed - rowSpeed) * 10 * Time.deltaTime;
		sailPos += (targetSailPos - sailPos) * 10 * Time.deltaTime;
		steer += (targetSteer - steer) * 10 * Time.deltaTime;
		sailEffect += (targetSailEffect - sailEffect) * 10 * Time.deltaTime;

		if( rowSpeed > 1 )
			rowSpeed = 1;
		if( rowSpeed < -1 )
			rowSpeed = -1;
		// The sail stays at 0.1 or more, though its target can reach 0.
		if( sailPos < 0.1f )
			sailPos = 0.1f;
		if( sailPos > 1 )
			sailPos = 1;
		if( steer > 1 )
			steer = 1;
		if( steer < -1 )
			steer = -1;
		if( sailEffect > 1 )
			sailEffect = 1;
		if( sailEffect < 0 )
			sailEffect = 0;

		transform.Find("helmwheel").Find("spinwheel").localEulerAngles += 100 * steer * Vector3.forward * Time.deltaTime;
		transform.Find("speedthing").Find("axe").localEulerAngles = 15 * rowSpeed * Vector3.left;
		Vector3 scale = Vector3.left;
		scale += (0.2f + 2 * sailEffect) * Vector3.forward;
		scale += sailPos * Vector3.up;
		Vector3 position = Vector3.up * ( 5.7f - 5.7f * sailPos );
		transform.Find("sail").localPosition = position;
		transform.Find("sail").localScale = scale;
		transform.Find("windsail").rotation = Quaternion.LookRotation( global.wind );
		var vikingcount = transform.Find ("hornOnStick").Find ("blowhorn").Find ("vikingcount").Find ("text");
		vikingcount.GetComponent<TextMesh> ().text = shipStats.strength.ToString ();
		transform.Find ("hornOnStick").Find ("horn").GetComponent<Renderer> ().enabled = rallyTime + 10 < Time.time;

		// Update ship speed based on display
		float sailSpeed = (sailEffect - 0.3f) * sailPos;
		// A sailEffect below 0.3 makes the sail term negative. For example, sailEffect 0.8,
		// sailPos 1 and rowSpeed 0 give 0.5, so spead is -0.75 with maxSpeed 1.5; spead and
		// turningfactor are both negated.
		float rowSwitch = rowSpeed + sailSpeed;
		mover.spead = -maxSpeed * rowSwitch;
		mover.turningfactor = -maxTurn * steer;
	}
}
