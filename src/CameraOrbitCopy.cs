/*
 * Orbits the camera around the player. Update turns mouse motion into a yaw and a pitch clamped to
 * plus or minus 80 degrees, and turns the scroll wheel into a distance held between 2 and 10. It
 * then aims at the player plus a height offset, and LateUpdate moves the camera to that distance
 * from the same point. While the player's BoxGravity reports a gravity source, the offset follows
 * that source's up direction and the camera's roll follows its angles.
 */
using UnityEngine;

public class CameraOrbitCopy : MonoBehaviour {
	public GameObject player;
	BoxGravity gravityScript;
	float distance = 5.0f;
	float xSens = 1.0f;
	float ySens = 1.0f;
	float yMin = -80.0f;
	float yMax = 80.0f;
	float colDist;
	float xAxis;
	float yAxis;
	float zAxis;
	float zoom;
	public Vector3 offset;
	Vector3 forward;
	Rigidbody playerRigid;
	
	void Start () {
		offset = new Vector3(0,2,0);
		Cursor.visible = false;
		Cursor.lockState = CursorLockMode.Locked;
		playerRigid = player.GetComponent<Rigidbody> ();
		gravityScript = player.GetComponent<BoxGravity> ();
	}
	
	void Update () {
		if (player != null) {
			xAxis += Input.GetAxis ("Mouse X") * 2;
			yAxis += Input.GetAxis ("Mouse Y") * -1;
			yAxis = Mathf.Clamp(yAxis, yMin, yMax);
			zoom = Input.GetAxis("Mouse ScrollWheel") * -1;
			distance += zoom * 10;
			distance = Mathf.Clamp(distance, 2, 10);
			
			transform.LookAt (player.transform.position + offset);
		}
		if (gravityScript.gravity != null) {
			float anglex = gameObject.transform.eulerAngles.x;
			float angley = gameObject.transform.eulerAngles.y;
			float gravityAnglex = gravityScript.gravity.transform.eulerAngles.x;
			float gravityAngley = gravityScript.gravity.transform.eulerAngles.y;
			float gravityAnglez = gravityScript.gravity.transform.eulerAngles.z;
			Debug.Log(gravityAnglex + " " + gravityAngley + " " + gravityAnglez);
			offset = gravityScript.gravity.up * 2;
			transform.rotation = Quaternion.Euler(anglex - gravityAnglez, angley, gravityAnglex );
		}
	}
	void LateUpdate () {
		if (player != null) {
			// With no mouse movement the camera sits the full distance straight back along -Z from
			// the target, for example 5 units back.
			Vector3 dir = new Vector3(0, 0, -distance);
			Quaternion aim = Quaternion.Euler(yAxis, xAxis, 0);
			transform.position = player.transform.position + offset  + aim * dir;
		}
	}
}
