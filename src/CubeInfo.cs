/*
 * Holds a cube's hit points and rigidbody; HP starts at 50 for the Enemy and Friend tags and at
 * 100 otherwise.
 */
using UnityEngine;

public class CubeInfo : MonoBehaviour {
	public float HP;
	public Rigidbody boxRigid;
	void Start () {
		HP = 100;
		boxRigid = gameObject.GetComponent<Rigidbody> ();
		switch (gameObject.tag) {
		case "Enemy":
			HP = 50;
			break;
		case "Player":
			HP = 100;
			break;
		case "Friend":
			HP = 50;
			break;
		}
	}
}
