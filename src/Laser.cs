/*
 * Moves a laser bolt along its -forward axis at 100 units per second and removes it after 2
 * seconds or on its first collision. On impact it spawns the Particles object at the Emitter child
 * and passes on the gravity state gathered from BoxGravity or Planet triggers. Hitting an Enemy
 * also takes 10 HP and pushes the enemy along the bolt's direction of travel.
 */
using UnityEngine;

public class Laser : MonoBehaviour {
	Player playerScript;
	GameObject player;
	public float pushForce = 10f;
	Transform source;
	public Object Particles;
	bool dead;
	public bool gravity;
	public Vector3 gDir;
	void Start () {
		Destroy (gameObject, 2);
		gravity = false;
		gDir = new Vector3(0,0,0);
		player = GameObject.FindGameObjectWithTag("Friend");
		source = gameObject.transform.FindChild("Emitter");
	}
	void Update () {
		transform.position += transform.forward * Time.deltaTime * -100;
	}
	void OnCollisionEnter(Collision col) {
		dead = true;
		GameObject particles = Instantiate (Particles, source.position, gameObject.transform.rotation) as GameObject;
		ParticleGravity particleScript = particles.GetComponent<ParticleGravity> ();
		// The spawned particles pull toward gDir only if the bolt was inside a gravity trigger
		// when it hit.
		particleScript.inTrigger = gravity;
		particleScript.gravity = gDir;
		if (col.gameObject.tag == "Enemy") {
			CubeInfo info = col.gameObject.GetComponent<CubeInfo> ();
			info.HP -= 10;
			Vector3 dir = gameObject.transform.forward;
			Rigidbody enemyRigid = col.gameObject.GetComponent<Rigidbody> ();
			enemyRigid.AddForce (-dir.normalized * pushForce);
		}
	}
	void OnTriggerStay(Collider col) {
		if (col.gameObject.tag == "BoxGravity") {
			gravity = true;
			gDir = col.gameObject.transform.up;
		}
		if (col.gameObject.tag == "Planet") {
			gravity = true;
			gDir = (transform.position - col.transform.position).normalized;
		}
	}
	void OnTriggerExit() {
		gravity = false;
	}
	void LateUpdate() {
		if (dead) {
			Destroy(gameObject);
		}
	}
}
