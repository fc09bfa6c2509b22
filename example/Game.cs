// Does the Unity player's part: the assets that the scripts load by name (blank art), the menu and play scenes, and the screen.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds scenes entirely from code: Load chooses the scene, Assets makes the named templates that
/// scripts and tests copy with Instantiate, and Screen prints the state of each object.
/// </summary>
public static class Game {
	/// <summary>
	/// Any scene name other than "menu", a mistyped one included, builds the play scene; the
	/// templates are made again on every load, after the reset.
	/// </summary>
	public static void Load (string scene) {
		Engine.Reset ();
		Assets ();
		if (scene == "menu") new GameObject ("Menu").AddComponent<MainMenu> ();
		else Play ();
	}

	static GameObject Box (string name, string tag, float x, float y, float z) {
		GameObject g = new GameObject (name) { tag = tag };
		// A BoxCollider's size is its full extent, so a size of 6 reaches 3 either side of the
		// centre.
		g.AddComponent<BoxCollider> ().size = new Vector3 (x, y, z);
		g.AddComponent<Renderer> ();
		return g;
	}

	// A trigger zone: a box that sends trigger messages and blocks nothing
	public static GameObject Trigger (string name, string tag, float size) {
		// Callers give one size for all three sides, so a Trigger of 30 is a cube 30 across.
		GameObject g = Box (name, tag, size, size, size);
		g.GetComponent<BoxCollider> ().isTrigger = true;
		return g;
	}

	static Rigidbody Body (GameObject g) {
		Rigidbody body = g.AddComponent<Rigidbody> ();
		// Gravity is turned off for every body made here, so only the scripts' forces move it; the
		// stub's Rigidbody has it on by default.
		body.useGravity = false;
		return body;
	}

	public static void Assets () {
		// There are three obstacle shapes: a cube of 6, a 3 by 3 bar 16 long on z, and a 16 by 16
		// slab 1 thick.
		Resources.Register ("Obstacle1", Box ("Obstacle1", "Obstacle", 6, 6, 6).AddComponent<Obstacle> ().gameObject);
		Resources.Register ("Obstacle2", Box ("Obstacle2", "Obstacle", 3, 3, 16).AddComponent<Obstacle> ().gameObject);
		Resources.Register ("Obstacle3", Box ("Obstacle3", "Obstacle", 16, 1, 16).AddComponent<Obstacle> ().gameObject);
		foreach (string team in new[] { "Red", "Blue" }) {
			// Red cubes are tagged Enemy and Blue ones Friend, the player's own tag.
			GameObject cube = Box (team + " Shooter Cube", team == "Red" ? "Enemy" : "Friend", 1, 1, 1);
			cube.AddComponent<CubeInfo> ();
			cube.AddComponent<FindEnemy> ();
			cube.AddComponent<Cube> ();
			cube.AddComponent<Obstacle> ();
			cube.AddComponent<Light> ().color = team == "Red" ? Color.red : Color.cyan;
			Body (cube);
			// Eight corner pieces that fly loose when the cube dies
			for (int i = 0; i < 8; i++) {
				GameObject piece = Box ("Piece", "Untagged", 1, 1, 1);
				piece.AddComponent<CubeChildren> ();
				piece.transform.localScale = new Vector3 (0.3f, 0.3f, 0.3f);
				// Bits 0, 1 and 2 of i choose the side on x, y and z; for example, i = 5 gives
				// (0.25, -0.25, 0.25), and i = 0 and i = 7 give the opposite corners at all -0.25
				// and all 0.25.
				piece.transform.position = new Vector3 ((i & 1) - 0.5f, (i >> 1 & 1) - 0.5f, (i >> 2 & 1) - 0.5f) * 0.5f;
				// The parent setter keeps the world position, and the cube is still at the origin
				// with no turn, so the local offset is exactly the corner set above.
				piece.transform.parent = cube.transform;
			}
			// The cube is registered under its own name, "Red Shooter Cube" or "Blue Shooter
			// Cube".
			Resources.Register (cube.name, cube);
		}
		GameObject death = new GameObject ("PlayDeath");
		death.AddComponent<AudioSource> ();
		death.AddComponent<DeathSound> ();
		Resources.Register ("PlayDeath", death);
		// Ten clips, death0 to death9, are registered under the deaths/ prefix; the DeathSound
		// test expects the clip it plays to be one of them.
		for (int i = 0; i < 10; i++) Resources.Register ("deaths/death" + i, new AudioClip { name = "death" + i });
		Resources.Register ("Sparks", new GameObject ("Sparks").AddComponent<KillSelf> ().gameObject);
		Resources.Register ("FireTrail", new GameObject ("FireTrail").AddComponent<Renderer> ().gameObject);
		Resources.Register ("Spark", new Material { name = "Spark" });
		GameObject particles = new GameObject ("Laser Particles");
		// Twenty particles per burst, the count that the laser particle test reads back.
		particles.AddComponent<ParticleSystem> ().burst = 20;
		particles.AddComponent<ParticleGravity> ();
		particles.AddComponent<KillSelf> ().delay = 1;
		Resources.Register ("Laser Particles", particles);
		GameObject laser = Box ("Laser", "Laser", 0.2f, 0.2f, 2);
		// The laser holds the particle template object itself, not a name to load.
		laser.AddComponent<Laser> ().Particles = particles;
		Body (laser);
		// The laser flies along its negative forward, so the emitter sits at that end
		GameObject emitter = new GameObject ("Emitter");
		// This is half the laser's length of 2, so the emitter sits on the box's face; the laser
		// is still at the origin with no turn, so local and world positions match.
		emitter.transform.position = new Vector3 (0, 0, -1);
		emitter.transform.parent = laser.transform;
		Resources.Register ("Laser", laser);
	}

	static void Play () {
		new GameObject ("Level").AddComponent<DoStuff> ();
		// The player is a Friend box at the origin, the centre of the gravity zone, so it starts
		// inside that zone.
		GameObject player = Box ("Player", "Friend", 1, 1, 1);
		player.AddComponent<CubeInfo> ();
		player.AddComponent<BoxGravity> ();
		player.AddComponent<Light> ();
		player.AddComponent<ChangeTheColor> ();
		Body (player);
		GameObject camera = new GameObject ("Camera");
		// The camera is made before Player is added so that its transform can be handed over; the
		// camera and the player each hold a reference to the other.
		camera.AddComponent<CameraOrbitCopy> ().player = player;
		player.AddComponent<Player> ().cameraTransform = camera.transform;
		GameObject hud = new GameObject ("Enemies Left");
		hud.AddComponent<Text> ();
		hud.AddComponent<EnemysLeft> ();
		new GameObject ("Health Bar").AddComponent<HealthBar> ();
		// A zone 30 across at the origin, turned 30 degrees about z, so its up is (-0.5, 0.87, 0)
		// rather than the world's up.
		Trigger ("Gravity Zone", "BoxGravity", 30).transform.rotation = Quaternion.Euler (0, 0, 30);
		// At 80 on x and 20 across, the planet trigger lies clear of the 30 zone at the origin.
		Trigger ("Planet", "Planet", 20).transform.position = new Vector3 (80, 0, 0);
		// An Enemy box driven by CubeMovement instead of the shooter scripts, placed 40 from the
		// player along z.
		GameObject red = Box ("Red Cube", "Enemy", 1, 1, 1);
		red.AddComponent<CubeInfo> ();
		red.AddComponent<CubeMovement> ();
		Body (red);
		red.transform.position = new Vector3 (0, 0, 40);
	}

	// The time, then a line for each live object with what it carries
	public static string Screen () => $"time {Time.time:0.00}\n" + string.Join ("\n", Engine.objects.Select (g => $"{g.name} [{g.tag}] at {g.transform.position}"
		+ (g.GetComponent<CubeInfo> () is CubeInfo info ? $" HP {info.HP:0.#}" : "")
		+ (g.GetComponent<Light> () is Light light ? $" light {light.color} x{light.intensity:0.00}" : "")
		+ (g.GetComponent<Renderer> () is Renderer r ? $" color {r.material.GetColor ("_Color")} glow {r.material.GetColor ("_EmissionColor")}" : "")
		+ (g.GetComponent<Text> () is Text text ? $" text \"{text.text}\"" : "")
		+ $" scale {g.transform.localScale}"
		+ (g.GetComponent<AudioSource> () is AudioSource audio && audio.played ? $" played {audio.played.name} pitch {audio.pitch:0.00}" : "")
		+ (g.GetComponent<ParticleSystem> () is ParticleSystem p ? $" particles {p.particleCount}" : "")));
}
