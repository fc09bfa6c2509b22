/*
 * Destroys this object delay seconds after it starts, 5 by default.
 */
using UnityEngine;

public class KillSelf : MonoBehaviour {
	public float delay = 5f;
	void Start () {
		Destroy (gameObject, delay);
	}
}
