/*
 * Cube AI that runs its own nearest-target search each frame. findEnemy scans every Friend-tagged
 * object and keeps the one at the smallest squared distance. Update steers toward it with torque
 * and force, or only with torque about gravity's cross axis while inside a BoxGravity trigger.
 * Steering runs only while the Player component found on a Friend-tagged object at Start still
 * exists. At zero HP the cube spawns PlayDeath once, and LateUpdate blasts and destroys it.
 */
using UnityEngine;

public class CubeMovement : MonoBehaviour {
	float nearestDist;
	float enemyDist;
	float moveTorque = 10000;
	float moveSpeed = 100;
	public float HP = 30;
	string enemyTag = "Friend";
	public Vector3 enemyDir;
	Vector3 nearestHeading;
	Vector3 cubePos;
	Vector3 enemyPos;
	Vector3 enemyHeading;
	GameObject nearestEnemy;
	GameObject[] enemyList;
	Rigidbody cubeRigid;
	Player enemyScript;
	Transform gravity;
	bool dead;
	bool inGravity;
	void findEnemy(string enemyTag) {
		cubePos = gameObject.transform.position;
		enemyList = GameObject.FindGameObjectsWithTag(enemyTag);
		// Squared distances are compared, so this starting value limits the search to about 316
		// units.
		nearestDist = 100000;
		nearestEnemy = null;
		for (int i = 0; i < enemyList.Length; i++) {
			enemyPos = enemyList[i].transform.position;
			enemyHeading = cubePos - enemyPos;
			enemyDist = enemyHeading.sqrMagnitude;
			if (enemyDist < nearestDist) {
				nearestDist = enemyDist;
				nearestHeading = enemyHeading;
				nearestEnemy = enemyList[i];
			}
		}
	}
	void Start () {
		nearestDist = 1000;
		enemyScript = GameObject.FindGameObjectWithTag("Friend").GetComponent<Player>();
	}
	void Update () {
		if (HP <= 0) {
			if (!dead) {
				Instantiate(Resources.Load("PlayDeath"),gameObject.transform.position, gameObject.transform.rotation);
				dead = true;
			}
		} else if (enemyScript != null) {
			findEnemy(enemyTag);
			// With no target in range, Update returns before any force is applied.
			if (!nearestEnemy) return;
			enemyDir = nearestHeading.normalized;
			cubeRigid = gameObject.GetComponent<Rigidbody>();
			Vector3 right = Vector3.Cross(new Vector3(enemyDir.x,0,enemyDir.z), new Vector3(enemyDir.x,1,enemyDir.z));
			if (inGravity) {
				cubeRigid.AddTorque(Vector3.Cross(gravity.up,enemyDir) * Time.deltaTime * -moveTorque);
			} else {
				cubeRigid.AddTorque(right * Time.deltaTime * moveTorque);
				cubeRigid.AddForce((nearestEnemy.gameObject.GetComponent<Rigidbody>().velocity - gameObject.GetComponent<Rigidbody>().velocity) * Time.deltaTime * moveSpeed/5);
				cubeRigid.AddForce(enemyDir * Time.deltaTime * -moveSpeed);
			}
		}
	}
	void LateUpdate() {
		if (dead) {
			cubeRigid.AddExplosionForce(1000, transform.position, 10);
			Destroy(gameObject,0.1f);
		}
	}
	void OnTriggerEnter(Collider col) {
		if (col.tag == "BoxGravity") {
			inGravity = true;
			gravity = col.transform;
		}
	}
	void OnTriggerExit() {
		if (inGravity) {
			inGravity = false;
		}
	}
}
