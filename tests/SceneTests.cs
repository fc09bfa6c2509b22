using System.Linq;
using UnityEngine;
using Xunit;

public class SceneTests {
	[Fact]
	public void PlaySceneSpawnsObstaclesThenOneWave () {
		Game.Load ("play");
		Scene.Run (0.05f);
		Assert.Equal (new[] { 30, 30, 30 }, new[] { "Obstacle1", "Obstacle2", "Obstacle3" }.Select (n => Scene.Named (n).Count));
		Assert.All (Scene.Named ("Obstacle1").Concat (Scene.Named ("Obstacle2")), o => Assert.True (Scene.Within (o.transform.position, 100)));
		// Obstacle3 is lowered about 6, and turned 90 degrees about half the time
		Assert.All (Scene.Named ("Obstacle3"), o => Assert.True (Scene.Within (o.transform.position + new Vector3 (0, 6, 0), 100.1f)));
		Assert.Equal (new[] { 0f, 90f }, Scene.Named ("Obstacle3").Select (o => System.MathF.Round (o.transform.eulerAngles.y)).Distinct ().OrderBy (y => y));
		Assert.Empty (Scene.Named ("Red Shooter Cube"));
		Scene.Run (0.07f);
		Assert.Equal (8, Scene.Named ("Red Shooter Cube").Count);
		Assert.All (Scene.Named ("Red Shooter Cube"), c => Assert.True (Scene.Within (c.transform.position, 100.1f)));
		Scene.Run (0.2f);
		Assert.Equal (8, Scene.Named ("Red Shooter Cube").Count);
	}

	[Fact]
	public void MenuRefillsEachTeamAtTenOrFewerAfterTwoSeconds () {
		Game.Load ("menu");
		Scene.Run (1.95f);
		Assert.Equal (90, GameObject.FindGameObjectsWithTag ("Obstacle").Length);
		Assert.Equal ((0.1f, CursorLockMode.Confined, true), (AudioListener.volume, Cursor.lockState, Cursor.visible));
		Assert.Empty (GameObject.FindGameObjectsWithTag ("Enemy"));
		while (GameObject.FindGameObjectsWithTag ("Enemy").Length == 0) Engine.Frame (1 / 60f);
		Assert.InRange (Time.time, 2, 2.02f);
		GameObject[] red = GameObject.FindGameObjectsWithTag ("Enemy"), blue = GameObject.FindGameObjectsWithTag ("Friend");
		Assert.Equal ((8, 8), (red.Length, blue.Length));
		Assert.All (red, c => Assert.True (c.name == "Red Shooter Cube" && c.transform.position.x >= 25 && c.transform.position.x <= 30 && Mathf.Clamp (c.transform.position.z, -200, 200) == c.transform.position.z));
		Assert.All (blue, c => Assert.True (c.name == "Blue Shooter Cube" && c.transform.position.x >= -30 && c.transform.position.x <= -25 && Mathf.Clamp (c.transform.position.z, -200, 200) == c.transform.position.z));
		// Refilled while at 10 or fewer: 8, then 16, then no more
		Scene.Run (1);
		Assert.Equal ((16, 16), (GameObject.FindGameObjectsWithTag ("Enemy").Length, GameObject.FindGameObjectsWithTag ("Friend").Length));
	}
}
