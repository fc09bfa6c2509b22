using UnityEngine;

/// <summary>
/// The player's weapon: Fire1 fires one laser the way the camera faces.
/// </summary>
public class Player : MonoBehaviour {
	public Transform cameraTransform;
	void Update () {
		if (Input.GetButtonDown ("Fire1")) {
			// The laser flies along its negative forward, so it is turned half round from the camera.
			Instantiate (Resources.Load ("Laser"), transform.position + cameraTransform.forward * 3, cameraTransform.rotation * Quaternion.Euler (0, 180, 0));
		}
	}
}
