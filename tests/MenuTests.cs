/*
 * Tests the menu scene through the Game and Engine helpers. Each test opens the scene and then
 * drives clicks or simulated time. It then checks either rag-doll joint anchors against named
 * marker objects or the ordered event strings collected in Engine.Seen. Marker and Joint look
 * objects up by name, so a missing name fails with a null reference.
 */
using UnityEngine;
using Xunit;

public class MenuTests {

	static Vector2 Marker(string name) {
		return GameObject.Find(name).transform.localPosition;
	}

	static HingeJoint2D Joint(string name) {
		return GameObject.Find(name).GetComponent<HingeJoint2D>();
	}

	[Fact]
	public void RagDollJointsTakeTheirMarkers() {
		Game.Open("Menu");
		Assert.Equal(Marker("_RightLegBottAnchor1"), Joint("Skater_RightLegBottom").anchor);
		Assert.Equal(Marker("_RightLegTopAnchor2"), Joint("Skater_RightLegBottom").connectedAnchor);
		Assert.Equal(Marker("_LeftArmHandAnchor"), Joint("Skater_ArmLeftHand").anchor);
		Assert.Equal(Marker("_LeftArmBottomAnchor2"), Joint("Skater_ArmLeftHand").connectedAnchor);
		Assert.NotEqual(Vector2.zero, Joint("Skater_ArmLeftHand").anchor);
	}

	[Fact]
	public void AMissingMarkerLeavesItsAnchorAtZero() {
		Scenes.Register();
		Application.LoadLevel("Menu");
		// Renaming the marker before a frame means it can't be found by name. Its anchor then
		// stays at zero while the connected anchor is still copied.
		GameObject.Find("_LeftArmHandAnchor").name = "renamed";
		Engine.Frame();
		Assert.Equal(Vector2.zero, Joint("Skater_ArmLeftHand").anchor);
		Assert.Equal(Marker("_LeftArmBottomAnchor2"), Joint("Skater_ArmLeftHand").connectedAnchor);
	}

	[Fact]
	public void IntroRagDollIsThrownAndItsFirstContactIsHeardOnce() {
		Game.Open("Menu");
		Engine.Run(0.1f);
		foreach (Rigidbody2D body in GameObject.Find("RagDoll").transform.GetComponentsInChildren<Rigidbody2D>()) {
			Assert.False(body.isKinematic);
			Assert.True(body.velocity.x > 9);
		}
		// This brings the total to 0.48 s after opening, and the intro sound must not have played
		// yet. The next 0.02 s bring it to 0.5 s, where it must have played.
		Engine.Run(0.38f);
		Assert.DoesNotContain("sound RagDoll intro 1", Engine.Seen);
		Engine.Run(0.02f);
		Assert.Contains("sound RagDoll intro 1", Engine.Seen);

		while (!Engine.Seen.Contains("sound Ground collide 1")) {
			Engine.Frame();
		}
		// The win sound is expected between 0.98 s and 1.01 s after the first ground collision.
		Engine.Run(0.98f);
		Assert.DoesNotContain("sound Ground win 0.5", Engine.Seen);
		Engine.Run(0.03f);
		Assert.Contains("sound Ground win 0.5", Engine.Seen);

		// A second fall onto the ground is a new contact, and plays nothing.
		GameObject.Find("RagDoll").transform.position = new Vector3(0, 3);
		Engine.Run(2);
		// The exact list proves that each sound played once and that the second fall logged
		// nothing.
		Assert.Equal(new[] { "level Menu", "sound RagDoll intro 1", "sound Ground collide 1", "sound Ground win 0.5" }, Engine.Seen);
	}

	[Fact]
	public void PlayLoadsTheLevel() {
		Game.Open("Menu");
		Game.Click("PLAY");
		Assert.Contains("level Level", Engine.Seen);
		Assert.Null(GameObject.Find("RagDoll"));
	}

	[Fact]
	public void LeaderboardReportsTheSavedScoreAndShowsIt() {
		Game.Open("Menu");
		Game.Click("LEADERBOARD");
		Assert.Contains("score 0 reported to LEADERBOARD_ID_PLACEHOLDER", Engine.Seen);
		// 1234.7 is reported as 1234, so the score is truncated, not rounded. With the key unset,
		// 0 is reported.
		PlayerPrefs.SetFloat("Score", 1234.7f);
		Game.Click("LEADERBOARD");
		Assert.Contains("score 1234 reported to LEADERBOARD_ID_PLACEHOLDER", Engine.Seen);
		// The leaderboard display is logged after the score report, as the last event.
		Assert.Equal("leaderboard LEADERBOARD_ID_PLACEHOLDER best 1234", Engine.Seen[Engine.Seen.Count - 1]);
	}

	[Fact]
	public void MoreGamesOpensThePublishersPage() {
		Game.Open("Menu");
		Game.Click("MOREGAMES");
		Assert.Contains("open market://search?q=pub:belmevan", Engine.Seen);
	}
}
