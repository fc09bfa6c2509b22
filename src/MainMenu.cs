/*
 * Runs a background battle for the menu. Start resets the time scale, lowers the audio volume,
 * confines the visible cursor to the window and scatters 30 of each obstacle prefab. After 2
 * seconds, each Update counts both teams. Whenever a side has 10 or fewer cubes, it spawns 8 more
 * shooter cubes for that side: red on the positive X side, blue on the negative X side.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	string[] cube = new string[] {"Red Cube","Red Shooter Cube","Blue Cube","Blue Shooter Cube"};
	string[] obstacles = new string[]{"Obstacle1","Obstacle2","Obstacle3"};
	float yMin;
	Vector3 randPos;
	float yMax = 100f;
	float zRange = 50f;
	bool start = true;
	void Start () {
		Time.timeScale = 1;
		AudioListener.volume = 0.1f;
		Cursor.visible = true;
		Cursor.lockState = CursorLockMode.Confined;
		SpawnObstacles(30,0,100,100,100);
		SpawnObstacles(30,1,100,100,100);
		SpawnObstacles(30,2,100,100,100);

	}
	void Update () {
		if (Input.GetButtonDown ("Cancel")) {
		}
		GameObject[] Enemy = GameObject.FindGameObjectsWithTag ("Enemy");
		GameObject[] Friendly = GameObject.FindGameObjectsWithTag ("Friend");
		if (Enemy.Length <= 10 && Time.time > 2) {
			Debug.Log ("Spawning Red Cubes");
			SpawnRedCubes(8,1,30,30,200);
		}
		if (Friendly.Length <= 10 && Time.time > 2) {
			Debug.Log ("Spawning Blue Cubes");
			SpawnCubes(8,3,30,30,200);
		}
	}
	void SpawnCubes(int number, int index, float xRange, float yRange, float zRange) {
		for (int i = 0; i < number; i++) {
			GameObject cubePrefab = Instantiate (Resources.Load (cube [index])) as GameObject;
			// X is drawn from -xRange to -25, so with xRange 30 the blue cubes appear between -30
			// and -25, and the red ones between 25 and 30.
			cubePrefab.transform.position = new Vector3 (Random.Range (-xRange, -25), Random.Range (-yRange, yRange), Random.Range (-zRange, zRange));
		}
	}
	void SpawnRedCubes(int number, int index, float xRange, float yRange, float zRange) {
		for (int i = 0; i < number; i++) {
			GameObject cubePrefab = Instantiate (Resources.Load (cube [index])) as GameObject;
			cubePrefab.transform.position = new Vector3 (Random.Range (25, xRange), Random.Range (-yRange, yRange), Random.Range (-zRange, zRange));
		}
	}
	void SpawnObstacles(int number, int index, float xRange, float yRange, float zRange) {
		for (int i = 0; i < number; i++) {
			GameObject obstaclePrefab = Instantiate (Resources.Load (obstacles [index])) as GameObject;
			randPos = new Vector3 (Random.Range (-xRange, xRange), Random.Range (-yRange, yRange), Random.Range (-zRange, zRange));
			obstaclePrefab.transform.position = randPos;
			// Obstacle3 pieces sink about 6 units, and half of them turn 90 degrees about Y.
			if (obstacles[index] == "Obstacle3") {
				obstaclePrefab.transform.Translate(0,-6 + Random.Range(-0.1f,0.1f),0);
				if (Random.value > 0.5) {
					obstaclePrefab.transform.Rotate(0,90,0);
				}
				
			}
		}
	}

}
