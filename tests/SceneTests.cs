/*
 * Checks whole scenes built by Game.Load as their frames run: the play scene's obstacle field and
 * single enemy wave, the menu's team refills, the HUD count, the health bar, the player light
 * under fire, the camera orbit and the older Red Cube mover. Every fact starts with Game.Load and
 * advances time with Scene.Run or Engine.Frame. Several facts set the static Input.axes or
 * Input.buttons, which the frames read until they are cleared.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneTests {
	[Fact]
	public void PlaySceneSpawnsObstaclesThenOneWave () {
		Game.Load ("play");
		// Three frames are enough for the obstacles, but the wave has not come yet.
		Scene.Run (0.05f);
		Assert.Equal (new[] { 30, 30, 30 }, new[] { "Obstacle1", "Obstacle2", "Obstacle3" }.Select (n => Scene.Named (n).Count));
		Assert.All (Scene.Named ("Obstacle1").Concat (Scene.Named ("Obstacle2")), o => Assert.True (Scene.Within (o.transform.position, 100)));
		// Obstacle3 is lowered about 6, and turned 90 degrees about half the time
		Assert.All (Scene.Named ("Obstacle3"), o => Assert.True (Scene.Within (o.transform.position + new Vector3 (0, 6, 0), 100.1f)));
		// eulerAngles reports angles from 0 to 360, so a quarter turn shows as 90.
		Assert.Equal (new[] { 0f, 90f }, Scene.Named ("Obstacle3").Select (o => MathF.Round (o.transform.eulerAngles.y)).Distinct ().OrderBy (y => y));
		Assert.Empty (Scene.Named ("Red Shooter Cube"));
		// Another 0.07 s is four frames, and by then the eight cubes of the wave are in.
		Scene.Run (0.07f);
		Assert.Equal (8, Scene.Named ("Red Shooter Cube").Count);
		Assert.All (Scene.Named ("Red Shooter Cube"), c => Assert.True (Scene.Within (c.transform.position, 100.1f)));
		Scene.Run (0.2f);
		// Still eight after 0.2 s more, so no second wave follows.
		Assert.Equal (8, Scene.Named ("Red Shooter Cube").Count);
	}

	[Fact]
	public void MenuRefillsEachTeamAtTenOrFewerAfterTwoSeconds () {
		Game.Load ("menu");
		// 1.95 s is 117 frames, just short of two seconds.
		Scene.Run (1.95f);
		Assert.Equal (90, GameObject.FindGameObjectsWithTag ("Obstacle").Length);
		Assert.Equal ((0.1f, CursorLockMode.Confined, true), (AudioListener.volume, Cursor.lockState, Cursor.visible));
		Assert.Empty (GameObject.FindGameObjectsWithTag ("Enemy"));
		while (GameObject.FindGameObjectsWithTag ("Enemy").Length == 0) Engine.Frame (1 / 60f);
		// The first cubes appear on the frame that reaches two seconds.
		Assert.InRange (Time.time, 2, 2.02f);
		GameObject[] red = GameObject.FindGameObjectsWithTag ("Enemy"), blue = GameObject.FindGameObjectsWithTag ("Friend");
		Assert.Equal ((8, 8), (red.Length, blue.Length));
		// Clamp leaves z unchanged only when z lies within ±200.
		Assert.All (red, c => Assert.True (c.name == "Red Shooter Cube" && c.transform.position.x >= 25 && c.transform.position.x <= 30 && Mathf.Clamp (c.transform.position.z, -200, 200) == c.transform.position.z));
		Assert.All (blue, c => Assert.True (c.name == "Blue Shooter Cube" && c.transform.position.x >= -30 && c.transform.position.x <= -25 && Mathf.Clamp (c.transform.position.z, -200, 200) == c.transform.position.z));
		// Refilled while at 10 or fewer: 8, then 16, then no more
		Scene.Run (1);
		// Refills come while a team has 10 or fewer: 8 is refilled to 16, and 16 is above 10, so
		// no further refill follows.
		Assert.Equal ((16, 16), (GameObject.FindGameObjectsWithTag ("Enemy").Length, GameObject.FindGameObjectsWithTag ("Friend").Length));
	}

	[Fact]
	public void HudCountsLiveEnemies () {
		Game.Load ("play");
		Scene.Run (0.2f);
		Text hud = GameObject.Find ("Enemies Left").GetComponent<Text> ();
		// Nine: the eight wave cubes plus the Enemy-tagged Red Cube.
		Assert.Equal ("Enemies left: 9", hud.text);
		UnityEngine.Object.Destroy (GameObject.Find ("Red Shooter Cube"));
		// Two frames let the queued Destroy take effect and the HUD update.
		Scene.Run (2 / 60f);
		Assert.Equal ("Enemies left: 8", hud.text);
	}

	[Fact]
	public void HealthBarFollowsPlayerHp () {
		Game.Load ("play");
		Scene.Run (0.05f);
		GameObject bar = GameObject.Find ("Health Bar");
		CubeInfo player = GameObject.Find ("Player").GetComponent<CubeInfo> ();
		// 300 is six per point of the player's starting 50 HP, which comes from its Friend tag.
		Assert.Equal (new Vector3 (300, 10, 10), bar.transform.localScale);
		player.HP = 20;
		Engine.Frame (1 / 60f);
		// 20 HP gives 6 × 20 = 120; only x follows HP.
		Assert.Equal (new Vector3 (120, 10, 10), bar.transform.localScale);
		player.HP = 0;
		Engine.Frame (1 / 60f);
		// At 0 HP the bar itself is destroyed.
		Assert.False (bar);
	}

	[Fact]
	public void FireTurnsThePlayerLightCyanWithSparksEachFrame () {
		Game.Load ("play");
		Scene.Run (0.05f);
		Light light = GameObject.Find ("Player").GetComponent<Light> ();
		Assert.True (light.color == Color.white);
		Input.buttons.Add ("Fire1");
		Scene.Run (0.05f);
		Assert.True (light.color == Color.cyan);
		// Fire1 held for three frames gives one Sparks per frame.
		Assert.Equal (3, Scene.Named ("Sparks").Count);
	}

	[Fact]
	public void CameraOrbitIsClampedAndFollowsTheZone () {
		Game.Load ("play");
		// Huge inputs push pitch and distance to their limits within one run.
		Input.axes["Mouse Y"] = -1000;
		Input.axes["Mouse ScrollWheel"] = -100;
		Scene.Run (0.05f);
		Transform cam = GameObject.Find ("Camera").transform, player = GameObject.Find ("Player").transform, zone = GameObject.Find ("Gravity Zone").transform;
		CameraOrbitCopy orbit = cam.GetComponent<CameraOrbitCopy> ();
		// The player starts at the centre of the 30 zone, so the offset is 2 along the zone's up,
		// about (-1, 1.73, 0).
		Assert.True (Scene.Near (orbit.offset, zone.up * 2));
		Assert.Equal ((false, CursorLockMode.Locked), (Cursor.visible, Cursor.lockState));
		// Distance held to 10 and pitch to 80 degrees, then to 2 and -80
		Vector3 arm = cam.position - player.position - orbit.offset;
		// 4π/9 is 80 degrees, so the arm is about (0, 9.85, -1.74) in world axes.
		Assert.True (Scene.Near (arm, new Vector3 (0, 10 * MathF.Sin (MathF.PI * 4 / 9), -10 * MathF.Cos (MathF.PI * 4 / 9))));
		Input.axes["Mouse Y"] = 1000;
		Input.axes["Mouse ScrollWheel"] = 100;
		Scene.Run (2 / 60f);
		arm = cam.position - player.position - orbit.offset;
		// At 2 units and -80 degrees, the arm is about (0, -1.97, -0.35).
		Assert.True (Scene.Near (arm, new Vector3 (0, -2 * MathF.Sin (MathF.PI * 4 / 9), -2 * MathF.Cos (MathF.PI * 4 / 9))));
		// Out of the zone it looks at the player plus its offset
		zone.position = new Vector3 (0, 500, 0);
		Input.axes.Clear ();
		Scene.Run (3 / 60f);
		// Three frames with no input pass after the zone has moved away.
		Assert.True (Scene.Near (cam.forward, (player.position + orbit.offset - cam.position).normalized));
	}

	[Fact]
	public void OlderMoverPushesTowardThePlayerThenDies () {
		Game.Load ("play");
		Scene.Run (0.05f);
		GameObject red = GameObject.Find ("Red Cube");
		Rigidbody body = red.GetComponent<Rigidbody> ();
		// The player is at the origin and the Red Cube at 40 on z, so this direction is (0, 0,
		// -1).
		Assert.True (Scene.Near (body.velocity.normalized, (GameObject.Find ("Player").transform.position - red.transform.position).normalized));
		Assert.True (body.angularVelocity.magnitude > 0);
		// Beyond about 316 units of every Friend it is left alone, once the push of the frame before is spent
		red.transform.position = new Vector3 (0, 0, 400);
		Scene.Run (1 / 60f);
		Vector3 velocity = body.velocity;
		Scene.Run (0.05f);
		// After one frame spends the earlier push, three more frames leave the velocity exactly
		// unchanged.
		Assert.Equal (velocity, body.velocity);
		// This mover keeps its HP on CubeMovement, not on CubeInfo.
		red.GetComponent<CubeMovement> ().HP = 0;
		Scene.Run (0.05f);
		Assert.Single (Scene.Named ("PlayDeath"));
		// The death sound has already spawned, yet the cube still stands; it is removed within the
		// next 0.1 s.
		Assert.True (red);
		Scene.Run (0.1f);
		Assert.False (red);
	}
}
