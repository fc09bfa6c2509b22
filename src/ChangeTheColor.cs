/*
 * While Fire1 is held, each frame turns this object's light cyan and spawns a Sparks prefab at its
 * position.
 */
using UnityEngine;

public class ChangeTheColor : MonoBehaviour {
	void Start () {
	}
	void Update () {
		if (Input.GetButton ("Fire1")) {
			GetComponent<Light>().color = Color.cyan;
			Instantiate(Resources.Load("Sparks"), gameObject.transform.position, gameObject.transform.rotation);
		}
	}
}
