/*
 * Picks the nearest opponent this object can see. Start maps the Enemy and Friend tags to each
 * other. LateUpdate scans every object with the opposing tag, runs CheckLOS on each, and keeps the
 * closest in-sight one by squared distance. It publishes nearestEnemy and nearestHeading for other
 * scripts, and the previous nearestEnemy stays set when none is in sight.
 */
using UnityEngine;

public class FindEnemy : MonoBehaviour {
	public string enemyTag;
	public Vector3 enemyHeading;
	public Vector3 nearestHeading;
	public GameObject[] enemyList;
	public GameObject nearestEnemy;
	Vector3 cubePos;
	Vector3 enemyPos;
	float nearestDist;
	float enemyDist;
	bool inSight = true;
	void Start () {
		switch (gameObject.tag) {
			case "Enemy":
				enemyTag = "Friend";
				break;
			case "Friend":
				enemyTag = "Enemy";
				break;
		}
	}
	void LateUpdate () {
		inSight = false;
		cubePos = gameObject.transform.position;
		enemyList = GameObject.FindGameObjectsWithTag (enemyTag);
		nearestDist = 100000;
		for (int i = 0; i < enemyList.Length; i++) {
			enemyPos = enemyList [i].transform.position;
			enemyHeading = cubePos - enemyPos;
			enemyDist = enemyHeading.sqrMagnitude;
			CheckLOS(i);
			if (enemyDist < nearestDist && inSight) {
				nearestDist = enemyDist;
				nearestHeading = enemyHeading;
				nearestEnemy = enemyList [i];
			}
		}
	}
	void CheckLOS(int index) {
		RaycastHit hit;
		inSight = false;
		LayerMask thisLayer = gameObject.layer;
		// The ray goes from here toward the candidate and ignores triggers; the candidate counts
		// as in sight only if it is the first thing hit.
		if (Physics.Raycast(transform.position, -enemyHeading, out hit, 1000000, ~thisLayer, QueryTriggerInteraction.Ignore)) {
			if (hit.transform == enemyList[index].transform) {
				inSight = true;
			}
			if (hit.transform != enemyList[index].transform) {
				inSight = false;
			}
		}
	}
}
