/*
 * Mouse-look and walking for a first-person body. Mouse X yaws this object, mouse Y pitches the
 * child Rig, and the movement axes move the object in its own yawed frame by walkspeed per frame.
 */
using UnityEngine;

public class FPSCamera : MonoBehaviour
{
	Transform rig;
	public float sensitivity = 2.0f;
	public float walkspeed = 0.1f;

	void Start ()
	{
		Screen.lockCursor = true;
		rig = transform.Find ("Rig");
	}
	
	void Update ()
	{
		float mouseX = Input.GetAxis ("Mouse X");
		float mouseY = -Input.GetAxis ("Mouse Y");
		rig.transform.eulerAngles += new Vector3 (sensitivity * mouseY, 0, 0);
		transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y + sensitivity * mouseX, 0);
		float xVal = Input.GetAxis ("Vertical");
		float zVal = Input.GetAxis ("Horizontal");
		Vector3 localxzmovement = walkspeed * new Vector3 (zVal, 0, xVal);
		transform.position += transform.rotation * localxzmovement;
	}
}
