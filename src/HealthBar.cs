/*
 * Scales this bar's width to 6 times the HP of the object named Player, so 50 HP gives a width of
 * 300, and destroys the bar once HP reaches zero.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour {
	public GameObject player;
	CubeInfo playerScript;
	float HP;
	Transform bar;
	float scale;
	void Start () {
		player = GameObject.Find ("Player");
		playerScript = player.GetComponent<CubeInfo> ();
		bar = gameObject.GetComponent<Transform> ();
	}
	void Update () {
		HP = playerScript.HP;
		if (HP <= 0) {
			Destroy(gameObject);
		}
		scale = HP * 6;
		bar.transform.localScale = new Vector3 (scale, 10, 10);
	}
}
