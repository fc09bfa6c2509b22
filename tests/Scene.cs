using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The scene and the clock are shared, so tests run one after another
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Runs the stand-in's frames on the scenes and assets that example/ builds
static class Scene {
	public static void Empty () {
		Engine.Reset ();
		Game.Assets ();
	}
	public static void Run (float seconds) {
		for (int i = 0; i < (int)(seconds * 60 + 0.5f); i++) Engine.Frame (1 / 60f);
	}
	public static List<GameObject> Named (string name) => Engine.objects.Where (g => g.name == name).ToList ();
	public static GameObject Spawn (string asset, float x, float y, float z) => (GameObject)UnityEngine.Object.Instantiate (Resources.Load (asset), new Vector3 (x, y, z), Quaternion.Euler (0, 0, 0));
	public static bool Within (Vector3 v, float range) => Math.Abs (v.x) <= range && Math.Abs (v.y) <= range && Math.Abs (v.z) <= range;
	public static bool Near (Vector3 a, Vector3 b, float tolerance = 0.01f) => (a - b).magnitude < tolerance;
	// A BoxGravity trigger of 20 at the origin, turned so that its up is not the world's
	public static GameObject Zone () {
		GameObject zone = Game.Trigger ("Zone", "BoxGravity", 20);
		zone.transform.rotation = Quaternion.Euler (0, 0, 30);
		return zone;
	}
}
