/*
 * Sets up a level. Start resets the time scale and scatters 30 of each of the three obstacle
 * prefabs within 100 units on every axis. The first Update after 0.1 seconds of game time spawns 8
 * Red Shooter Cubes, and the start flag keeps that from happening again.
 */
using UnityEngine;

public class DoStuff : MonoBehaviour {
	string[] cube = new string[] {"Red Cube","Red Shooter Cube"};
	string[] obstacles = new string[]{"Obstacle1","Obstacle2","Obstacle3"};
	float yMin;
	Vector3 randPos;
	float yMax = 100f;
	float zRange = 50f;
	bool start = true;
	void Start () {
		Time.timeScale = 1;
		SpawnObstacles(30,0,100,100,100);
		SpawnObstacles(30,1,100,100,100);
		SpawnObstacles(30,2,100,100,100);

	}
	void Update () {
		if (Time.time > 0.1f && start) {
			start = false;
			SpawnCubes(8,1,100,100,100);
		}
		if (Input.GetButtonDown ("Cancel")) {
		}
	}
	void SpawnCubes(int number, int index, float xRange, float yRange, float zRange) {
		for (int i = 0; i < number; i++) {
			GameObject cubePrefab = Instantiate (Resources.Load (cube [index])) as GameObject;
			cubePrefab.transform.position = new Vector3 (Random.Range (-xRange, xRange), Random.Range (-yRange, yRange), Random.Range (-zRange, zRange));
		}
	}
	void SpawnObstacles(int number, int index, float xRange, float yRange, float zRange) {
		for (int i = 0; i < number; i++) {
			GameObject obstaclePrefab = Instantiate (Resources.Load (obstacles [index])) as GameObject;
			randPos = new Vector3 (Random.Range (-xRange, xRange), Random.Range (-yRange, yRange), Random.Range (-zRange, zRange));
			obstaclePrefab.transform.position = randPos;
			// Obstacle3 pieces are lowered by about 6 units with slight jitter, and half of them
			// are turned 90 degrees about Y.
			if (obstacles[index] == "Obstacle3") {
				obstaclePrefab.transform.Translate(0,-6 + Random.Range(-0.1f,0.1f),0);
				if (Random.value > 0.5) {
					obstaclePrefab.transform.Rotate(0,90,0);
				}

			}
		}
	}
}
