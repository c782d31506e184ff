using UnityEngine;
using Xunit;

public class LevelTests {

	[Fact]
	public void ScrollMovesLeftAndJumpsBack() {
		Game.Open("Level");
		Scroll scroll = new GameObject("Floor_Front").AddComponent<Scroll>();
		scroll.scrollSpeed = 6;
		scroll.scrollDistance = -1;
		Engine.Run(0.1f);
		Assert.Equal(-0.6f, scroll.transform.position.x, 3);
		float last = 0;
		bool jumped = false;
		for (int i = 0; i < 60; i++) {
			Engine.Frame();
			float x = scroll.transform.position.x;
			Assert.True(x > -1.13f);
			jumped |= x > last;
			last = x;
		}
		Assert.True(jumped);
	}
}
