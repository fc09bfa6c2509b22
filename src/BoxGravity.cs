using UnityEngine;

/// <summary>
/// On the player: the BoxGravity zone it is in, null once it leaves.
/// </summary>
public class BoxGravity : MonoBehaviour {
	public Transform gravity;
	void OnTriggerStay (Collider col) {
		if (col.tag == "BoxGravity") {
			gravity = col.transform;
		}
	}
	void OnTriggerExit (Collider col) {
		if (col.tag == "BoxGravity") {
			gravity = null;
		}
	}
}
