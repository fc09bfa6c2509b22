/*
 * Checks each script on the templates that Game.Assets builds, one small scene per fact:
 * Scene.Empty rebuilds the templates, Scene.Spawn copies them into place, Scene.Run advances the
 * shared clock in 1/60 s frames, and the asserts then read HP, velocities, colours, lights and
 * lifetimes. Scene.Run rounds seconds to whole frames, so 0.05 s is 3 frames and 0.1 s is 6. A
 * destroyed object equals null and converts to false, which every Assert.False on a GameObject or
 * component relies on.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts on example/'s assets, each in a scene of its own
public class JobTests {
	[Fact]
	public void HpIsSetByTag () {
		// Only bare CubeInfo objects are needed here, so the engine is reset without building any
		// templates.
		Engine.Reset ();
		CubeInfo enemy = Tagged ("Enemy"), friend = Tagged ("Friend"), other = Tagged ("Untagged");
		// One frame runs before HP is read; the Untagged object shows the value given to any tag
		// other than Enemy and Friend.
		Engine.Frame (1 / 60f);
		Assert.Equal (new[] { 50f, 50f, 100f }, new[] { enemy.HP, friend.HP, other.HP });
	}

	/// <summary>
	/// The object is named after its tag, and the tag is set before CubeInfo is added.
	/// </summary>
	static CubeInfo Tagged (string tag) => new GameObject (tag) { tag = tag }.AddComponent<CubeInfo> ();

	[Fact]
	public void FindEnemyPicksTheNearestVisibleOpponent () {
		Scene.Empty ();
		// The seeker is at the origin; its Red teammate at (3, 0, 3) is about 4.2 away, the hidden
		// Blue 8 away and the visible one 12.
		FindEnemy seeker = Scene.Spawn ("Red Shooter Cube", 0, 0, 0).GetComponent<FindEnemy> ();
		Scene.Spawn ("Red Shooter Cube", 3, 0, 3);
		GameObject hidden = Scene.Spawn ("Blue Shooter Cube", -8, 0, 0), farther = Scene.Spawn ("Blue Shooter Cube", 0, 0, 12);
		// Obstacle1 is 6 across, so at -4 on x it fills -7 to -1 and stands between the seeker and
		// the Blue at -8.
		GameObject wall = Scene.Spawn ("Obstacle1", -4, 0, 0);
		Scene.Run (0.05f);
		// The teammate is nearest and the hidden one nearer, yet the farther visible one is picked
		Assert.Equal (farther, seeker.nearestEnemy);
		// Destroy is queued for the current time, so the wall is gone within the next run.
		Object.Destroy (wall);
		Scene.Run (0.05f);
		// With the wall gone, the Blue at 8 beats the one at 12.
		Assert.Equal (hidden, seeker.nearestEnemy);
		// Beyond about 316 units none is picked
		Object.Destroy (hidden);
		Object.Destroy (farther);
		// At 320 on x the only Blue left lies past that range.
		Scene.Spawn ("Blue Shooter Cube", 320, 0, 0);
		Scene.Run (0.05f);
		// The comparison uses ==, not Assert.Null, because the overloaded operator also counts a
		// destroyed object as null.
		Assert.True (seeker.nearestEnemy == null);
	}

	[Fact]
	public void CubeChasesTheNearestOpponentDrainsAndDiesOnce () {
		Scene.Empty ();
		GameObject red = Scene.Spawn ("Red Shooter Cube", 0, 0, 0);
		// Two Blues, one 10 away on x and one 30 away on z; after three frames the Red must be
		// heading along +x, toward the nearer one.
		Scene.Spawn ("Blue Shooter Cube", 10, 0, 0);
		Scene.Spawn ("Blue Shooter Cube", 0, 0, -30);
		Scene.Run (3 / 60f);
		Rigidbody body = red.GetComponent<Rigidbody> ();
		Assert.True (Scene.Near (body.velocity.normalized, new Vector3 (1, 0, 0)));
		Assert.True (body.angularVelocity.magnitude > 0);
		// Beyond 250 units 10 HP a second
		CubeInfo info = red.GetComponent<CubeInfo> ();
		red.transform.position = new Vector3 (260, 0, 0);
		// Sixty frames at 10 HP a second take the Enemy's 50 to about 40; the range allows about a
		// frame either way.
		Scene.Run (1);
		Assert.InRange (info.HP, 39.5f, 40.5f);
		// HP goes straight to 0; within 0.2 s the cube must be gone, with exactly one PlayDeath
		// and all eight pieces set loose.
		info.HP = 0;
		Scene.Run (0.2f);
		Assert.False (red);
		Assert.Single (Scene.Named ("PlayDeath"));
		Assert.Equal (8, Scene.Named ("Piece").Count (p => p.transform.parent == null));
	}

	[Fact]
	public void CubeRamsOnlyOpponentsAndTurnsAlongAZone () {
		Scene.Empty ();
		// Unit cubes 0.8 apart on y overlap, so Red touches both its teammate above it and the
		// Blue below it.
		GameObject red = Scene.Spawn ("Red Shooter Cube", 0, 0, 0), mate = Scene.Spawn ("Red Shooter Cube", 0, 0.8f, 0), blue = Scene.Spawn ("Blue Shooter Cube", 0, -0.8f, 0);
		Scene.Run (2 / 60f);
		// Enemy and Friend cubes start at 50, so the contact cost Red and Blue 40 each and the
		// teammate nothing.
		Assert.Equal (new[] { 10f, 50f, 10f }, new[] { red, mate, blue }.Select (c => c.GetComponent<CubeInfo> ().HP));
		// 200/60 is about 3.33 up on y, away from the Blue below.
		Assert.True (Scene.Near (red.GetComponent<Rigidbody> ().velocity, new Vector3 (0, 200 / 60f, 0)));
		Assert.True (Scene.Near (mate.GetComponent<Rigidbody> ().velocity, new Vector3 ()));
		// In a zone the turn is about the zone's up crossed with the way to the opponent
		Scene.Empty ();
		// Scene.Zone is turned 30 degrees about z, so its up is (-0.5, 0.87, 0), and that crossed
		// with (0, 0, 1) is (0.87, 0.5, 0).
		Transform zone = Scene.Zone ().transform;
		GameObject cube = Scene.Spawn ("Red Shooter Cube", 0, 0, 0);
		Scene.Spawn ("Blue Shooter Cube", 0, 0, 10);
		Scene.Run (3 / 60f);
		Assert.True (Scene.Near (cube.GetComponent<Rigidbody> ().angularVelocity.normalized, Vector3.Cross (zone.up, new Vector3 (0, 0, 1)).normalized));
	}

	[Fact]
	public void PiecesStayWhileTheCubeLivesThenFlyShrinkFadeAndGo () {
		Scene.Empty ();
		// The Blue 200 away keeps the two cubes from meeting, so both live through the half
		// second.
		GameObject red = Scene.Spawn ("Red Shooter Cube", 0, 0, 0), blue = Scene.Spawn ("Blue Shooter Cube", 0, 0, 200);
		Scene.Run (0.5f);
		GameObject redPiece = red.transform.FindChild ("Piece").gameObject, bluePiece = blue.transform.FindChild ("Piece").gameObject;
		// Box made each piece with an enabled collider, so by now it has been switched off, and no
		// Rigidbody has been added yet.
		Assert.False (redPiece.GetComponent<BoxCollider> ().enabled || redPiece.GetComponent<Rigidbody> ());
		red.GetComponent<CubeInfo> ().HP = 0;
		blue.GetComponent<CubeInfo> ().HP = 0;
		Scene.Run (2 / 60f);
		Rigidbody body = redPiece.GetComponent<Rigidbody> ();
		Assert.True (body && !body.useGravity && redPiece.GetComponent<BoxCollider> ().enabled && redPiece.transform.parent == null);
		Material spark = (Material)Resources.Load ("Spark");
		// Reading material copies it unless it was assigned on that renderer, and Material does
		// not override Equals, so only a trail given the registered Spark object itself passes.
		Assert.Equal (spark, bluePiece.transform.FindChild ("FireTrail").GetComponent<Renderer> ().material);
		Assert.NotEqual (spark, redPiece.transform.FindChild ("FireTrail").GetComponent<Renderer> ().material);
		// One second on: scale 0.3 a quarter of the way to 0, glow 5 half the way, red in red, blue in cyan
		Scene.Run (1);
		// A quarter of the way from 0.3 to 0 is 0.225; half of a glow of 5 is 2.5.
		Assert.InRange (redPiece.transform.localScale.x, 0.22f, 0.23f);
		Color redGlow = redPiece.GetComponent<Renderer> ().material.GetColor ("_EmissionColor"), blueGlow = bluePiece.GetComponent<Renderer> ().material.GetColor ("_EmissionColor");
		Assert.InRange (redGlow.r, 2.4f, 2.5f);
		// Color == allows only a tiny error, so the red glow must be (r, 0, 0, r) and the blue one
		// (0, r, r, r), the same strength in cyan.
		Assert.True (redGlow == new Color (redGlow.r, 0, 0, redGlow.r) && blueGlow == new Color (0, redGlow.r, redGlow.r, redGlow.r));
		Scene.Run (3);
		// Four seconds after death, scale and glow have both reached 0.
		Assert.True (redPiece.transform.localScale.x == 0 && redPiece.GetComponent<Renderer> ().material.GetColor ("_EmissionColor") == new Color (0, 0, 0, 0));
		Scene.Run (3.05f);
		// By about seven seconds after death the piece has been removed.
		Assert.False (redPiece);
	}

	[Fact]
	public void DeathSoundPlaysOneClipThenGoesAfterFiveSeconds () {
		Scene.Empty ();
		// PlayDeath is spawned on its own, with no dying cube.
		AudioSource audio = Scene.Spawn ("PlayDeath", 0, 0, 0).GetComponent<AudioSource> ();
		Scene.Run (4.9f);
		Assert.Contains (audio.played, Resources.LoadAll ("deaths"));
		Assert.InRange (audio.pitch, 0.8f, 1.2f);
		Assert.True (audio);
		// Still there at 4.9 s and gone by 5.1 s, so the source lasts about five seconds.
		Scene.Run (0.2f);
		Assert.False (audio);
	}

	[Fact]
	public void KillSelfRemovesAfterFiveSeconds () {
		Scene.Empty ();
		GameObject sparks = Scene.Spawn ("Sparks", 0, 0, 0);
		Scene.Run (4.9f);
		Assert.True (sparks);
		// The same five-second span as DeathSound.
		Scene.Run (0.2f);
		Assert.False (sparks);
	}

	[Fact]
	public void FireSendsOneLaserThatFliesTwoSecondsOrHitsAnEnemy () {
		Scene.Empty ();
		GameObject player = new GameObject ("Player") { tag = "Friend" };
		// The camera sits at the origin with no turn, so the laser starts 3 ahead on z and flies
		// along +z.
		player.AddComponent<Player> ().cameraTransform = new GameObject ("Camera").transform;
		Input.buttons.Add ("Fire1");
		// Fire1 is held for six frames, yet only one laser appears, so only the first frame of a
		// press fires.
		Scene.Run (0.1f);
		Input.buttons.Clear ();
		GameObject laser = Assert.Single (Scene.Named ("Laser"));
		Vector3 start = laser.transform.position;
		Scene.Run (0.5f);
		// 0.5 s at 100 units a second is 50 on z.
		Assert.True (Scene.Near (laser.transform.position, start + new Vector3 (0, 0, 50)));
		Scene.Run (1.5f);
		Assert.False (laser);
		// A fresh Enemy starts at 50 HP and stands 20 ahead; its collider keeps the default unit
		// size.
		GameObject enemy = new GameObject ("Target") { tag = "Enemy" };
		enemy.AddComponent<BoxCollider> ();
		enemy.AddComponent<CubeInfo> ();
		enemy.AddComponent<Rigidbody> ().useGravity = false;
		enemy.transform.position = new Vector3 (0, 0, 20);
		// The buttons were cleared, so adding Fire1 again counts as a new press.
		Input.buttons.Add ("Fire1");
		Scene.Run (0.3f);
		Assert.Empty (Scene.Named ("Laser"));
		// One hit takes 10 HP and leaves the target moving at 10/60 a second along z.
		Assert.Equal (40, enemy.GetComponent<CubeInfo> ().HP);
		Assert.True (Scene.Near (enemy.GetComponent<Rigidbody> ().velocity, new Vector3 (0, 0, 10 / 60f)));
		// Fired from 3 ahead, it meets the target at 19.7 and its emitter is 1 further on
		Assert.True (Scene.Near (Assert.Single (Scene.Named ("Laser Particles")).transform.position, new Vector3 (0, 0, 3 + 10 * 100 / 60f + 1)));
	}

	[Fact]
	public void LaserParticlesArePulledOnlyInsideAZone () {
		foreach (bool inside in new[] { true, false }) {
			Scene.Empty ();
			// The zone is 20 across at the origin; moved to 100 on y, it no longer holds the
			// particles.
			Transform zone = Scene.Zone ().transform;
			if (!inside) zone.position = new Vector3 (0, 100, 0);
			// The wall's near face is at -5 on z, which the laser reaches well within 0.2 s as it
			// flies along -z from the origin.
			Scene.Spawn ("Obstacle1", 0, 0, -8);
			Scene.Spawn ("Laser", 0, 0, 0);
			Scene.Run (0.2f);
			ParticleSystem system = Assert.Single (Scene.Named ("Laser Particles")).GetComponent<ParticleSystem> ();
			ParticleSystem.Particle[] before = new ParticleSystem.Particle[100], after = new ParticleSystem.Particle[100];
			Assert.Equal (20, system.GetParticles (before));
			Scene.Run (0.5f);
			system.GetParticles (after);
			// Inside the zone, 0.5 s adds 5 along the zone's down, a pull of 10 a second squared;
			// outside, the velocity stays the same.
			Assert.True (Scene.Near (after[0].velocity - before[0].velocity, inside ? zone.up * -5 : new Vector3 ()));
		}
	}

	[Fact]
	public void HitsFlashObstaclesForASecondAndCubesForAFifthThenDimCubeLights () {
		Scene.Empty ();
		// The wall 8 back on z and the cube 6 back and 5 across lie in the paths of the lasers
		// spawned below at x 0 and x 5, which fly along -z.
		GameObject wall = Scene.Spawn ("Obstacle1", 0, 0, -8), cube = Scene.Spawn ("Red Shooter Cube", 5, 0, -6);
		Scene.Run (1.1f);
		// At 35 HP, one hit of 10 leaves the cube at 25.
		cube.GetComponent<CubeInfo> ().HP = 35;
		Scene.Spawn ("Laser", 0, 0, 0);
		Scene.Spawn ("Laser", 5, 0, 0);
		// Both are hit on the fourth frame, then 0.1 s passes
		Scene.Run (4 / 60f + 0.1f);
		Light light = cube.GetComponent<Light> ();
		// At 0.1 s, green partway between 0.1 and 0.9 shows the cube's colour still on its way
		// back from the flash to its base red, while its light is still at full strength.
		Assert.InRange (Flash (cube).g, 0.1f, 0.9f);
		Assert.Equal (1, light.intensity);
		Scene.Run (0.15f);
		Assert.True (Flash (cube) == Color.red);
		Assert.InRange (Flash (wall).r, 0.1f, 0.9f);
		// By 0.25 s the cube is red again and its light is at half strength, while the wall is
		// still mid-flash.
		Assert.Equal (0.5f, light.intensity, 3);
		Scene.Run (0.8f);
		// About 1.05 s after the hit, the wall is white again.
		Assert.True (Flash (wall) == Color.white);
	}

	/// <summary>
	/// The first read makes that renderer's own Material copy.
	/// </summary>
	static Color Flash (GameObject g) => g.GetComponent<Renderer> ().material.GetColor ("_Color");
}
