/*
 * Drives an AI cube toward the nearest enemy chosen by its FindEnemy component, damages enemies it
 * rams, and removes itself once its HP runs out. Inside a gravity trigger it only rolls, by torque
 * about the axis across gravity and the enemy direction. Outside one it spins, pushes toward the
 * enemy and pushes to match the enemy's velocity. Death spawns one PlayDeath effect, and
 * LateUpdate detaches the children before destroying the cube so the CubeChildren pieces stay
 * behind.
 */
using UnityEngine;

public class Cube : MonoBehaviour {
	FindEnemy findScript;
	string enemyTag;
	float nearestDist;
	float enemyDist;
	float moveTorque = 10000;
	float moveSpeed = 100;
	float colForce = 200;
	Vector3 gravity;
	Vector3 force;
	Vector3 enemyDir;
	CubeInfo info;
	CubeInfo enemyInfo;
	Rigidbody cubeRigid;
	bool dead;
	bool inGravity;
	void Start () {
		findScript = gameObject.GetComponent<FindEnemy>();
		cubeRigid = gameObject.GetComponent<Rigidbody>();
		info = gameObject.GetComponent<CubeInfo>();
		// Tags other than Enemy and Friend leave enemyTag unset, so the ramming check in
		// OnCollisionEnter never matches.
		switch (gameObject.tag) {
			case "Enemy":
				enemyTag = "Friend";
				break;
			case "Friend":
				enemyTag = "Enemy";
				break;
		}
	}
	void Update () {
		//Out of Bounds
		if (transform.position.magnitude > 250) {
			info.HP-= Time.deltaTime*10;
		}
		//Death
		if (info.HP <= 0) {
			if (!dead) {
				Instantiate(Resources.Load("PlayDeath"),gameObject.transform.position, gameObject.transform.rotation);
				dead = true;
			}
		} else if (findScript.nearestEnemy) {
			// nearestHeading points from the enemy to this cube, so it is negated to face the
			// enemy.
			enemyDir = -findScript.nearestHeading.normalized;
			Vector3 right = Vector3.Cross(new Vector3(enemyDir.x,0,enemyDir.z), new Vector3(enemyDir.x,1,enemyDir.z));
			if (inGravity) {
				cubeRigid.AddTorque(Vector3.Cross(gravity,enemyDir) * Time.deltaTime * moveTorque);
			} else {
				cubeRigid.AddTorque(right * Time.deltaTime * -moveTorque);
				cubeRigid.AddForce(findScript.nearestHeading * Time.deltaTime * -moveSpeed/30);
				cubeRigid.AddForce((findScript.nearestEnemy.gameObject.GetComponent<Rigidbody>().velocity - cubeRigid.velocity).normalized * Time.deltaTime * moveSpeed);
			}
		}
	}
	void OnCollisionEnter(Collision col) {
		//Ramming when touch an enemy
		if (col.gameObject.tag == enemyTag) {
			enemyInfo = col.gameObject.GetComponent<CubeInfo>();
			Vector3 dir = col.transform.position - gameObject.transform.position;
			force = dir.normalized * colForce;
			gameObject.GetComponent<Rigidbody>().AddForce(-force);
			enemyInfo.HP-= 40;
		}
	}
	void LateUpdate() {
		if (dead) {
			gameObject.transform.DetachChildren();
			Destroy(gameObject);
		}
	}
	void OnTriggerStay(Collider col) {
		if (col.tag == "BoxGravity") {
			inGravity = true;
			gravity = col.transform.up;
		}
		if (col.tag == "Planet") {
			inGravity = true;
			gravity = (transform.position - col.transform.position).normalized;
		}
	}
	void OnTriggerExit(Collider col) {
		if (inGravity) {
			inGravity = false;
		}
	}
}
