using UnityEngine;
using Xunit;

// The scene and the clock are shared, so tests run one after another
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class CubeInfoTests {
	[Fact]
	public void HpIsSetByTag () {
		Engine.Reset ();
		CubeInfo enemy = Tagged ("Enemy"), friend = Tagged ("Friend"), other = Tagged ("Untagged");
		Engine.Frame (1 / 60f);
		Assert.Equal (new[] { 50f, 50f, 100f }, new[] { enemy.HP, friend.HP, other.HP });
	}

	static CubeInfo Tagged (string tag) => new GameObject (tag) { tag = tag }.AddComponent<CubeInfo> ();
}
