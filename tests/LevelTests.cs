/*
 * Drives the Level scene through the engine loop and checks what a player would see or hear, by
 * reading Engine.Seen, the objects GameObject.Find still returns and the fields of components.
 * Each test begins with Game.Level, which clears the log and prefs, opens Menu and clicks PLAY.
 * The tests run one at a time because the engine keeps a single scene. Touch presses, runs frames
 * for the given seconds, releases, and then runs three more frames so that the release is handled
 * before the asserts.
 */
using System;
using PathologicalGames;
using UnityEngine;
using Xunit;

public class LevelTests {

	/// <summary>
	/// Logged when PlayerSideColliders plays its crash clip at volume 1. The tests take its
	/// presence as the sign that a box has hit the skater.
	/// </summary>
	const string Crash = "sound PlayerSideColliders crash 1";

	static bool Kickflip(string line) {
		return line.StartsWith("sound Skateboard kickflip");
	}

	static float Speed(string name) {
		return GameObject.Find(name).GetComponent<Scroll>().scrollSpeed;
	}

	static void Touch(float seconds) {
		Input.Press();
		Engine.Run(seconds);
		Input.Release();
		// Three frames: the release, then one or two physics steps.
		Engine.Run(0.05f);
	}

	[Fact]
	public void MuteSilencesEverySoundAndStaysShownAfterALoad() {
		Game.Level();
		dfSprite mute = GameObject.Find("Mute").GetComponent<dfSprite>();
		Game.Click("Mute");
		Assert.True(AudioListener.pause);
		Assert.Equal("MutePressd", mute.SpriteName);
		Touch(0.3f);
		Assert.DoesNotContain(Engine.Seen, Kickflip);
		Game.Click("Mute");
		Assert.False(AudioListener.pause);
		Assert.Equal("Mute", mute.SpriteName);
		Engine.Run(3);
		Assert.Contains(Crash, Engine.Seen);

		Game.Click("Mute");
		Application.LoadLevel("Level");
		Engine.Frame();
		Assert.Equal("MutePressd", GameObject.Find("Mute").GetComponent<dfSprite>().SpriteName);
		AudioListener.pause = false;
	}

	[Fact]
	public void FloorAndSkyScrapersScrollLeftAndTheFloorJumpsBack() {
		Game.Level();
		Transform floor = GameObject.Find("Floor_Front").transform;
		float last = floor.position.x;
		bool jumped = false;
		for (int i = 0; i < 120; i++) {
			Engine.Frame();
			// At 6 units a second the floor moves 0.1 a frame, so it may pass -10.24 by up to one
			// step before it jumps back. The extra 0.121 allows for that.
			Assert.True(floor.position.x > -10.24f - 0.121f);
			jumped |= floor.position.x > last;
			last = floor.position.x;
		}
		Assert.True(jumped);
		// Game.Level runs two frames and the loop runs 120 more, so at speed 1 the x is -122 / 60
		// = -2.03, which is -2 at one decimal.
		Assert.Equal(-2, GameObject.Find("SkyScrapers").transform.position.x, 1);
	}

	[Fact]
	public void BoxesComeInColumnsOneBoxApartAndAnEmptyColumnRestartsAtTheEdge() {
		Game.Level();
		SpawnPool pool = PoolManager.Pools["Obsticles"];
		float edge = Camera.main.ViewportToWorldPoint(new Vector3(1, 0)).x;
		Transform last = null;
		int restarts = 0;
		for (int seen = 0; !Engine.Seen.Contains(Crash); Engine.Frame()) {
			if (pool.spawned.Count == seen) {
				continue;
			}
			Transform bottom = pool.spawned[seen];
			// Each new column holds one to four boxes, and the first column holds exactly one.
			Assert.InRange(pool.spawned.Count - seen, 1, last == null ? 1 : 4);
			for (int h = seen; h < pool.spawned.Count; h++) {
				Assert.Equal(bottom.position.x, pool.spawned[h].position.x);
				// The boxes in a column stack 1.024 apart, starting from -4 at the bottom.
				Assert.Equal(-4 + (h - seen) * 1.024f, pool.spawned[h].position.y, 3);
			}
			if (Math.Abs(bottom.position.x - edge) < 0.001f) {
				restarts++;
			}
			else {
				// A column that does not start at the edge stands one box width to the right of
				// the previous bottom box.
				Assert.Equal(last.position.x + 1.024f, bottom.position.x, 3);
			}
			last = bottom;
			seen = pool.spawned.Count;
		}
		// The first box stands at the edge too; an empty column makes at least one more restart.
		Assert.InRange(restarts, 2, 10);
	}

	[Fact]
	public void ReleasingOnTheGroundJumpsWithTheChargeAndInTheAirDoesNot() {
		Game.Level();
		Rigidbody2D board = GameObject.Find("Skateboard").GetComponent<Rigidbody2D>();
		Touch(0.6f);
		Assert.Single(Engine.Seen, Kickflip);
		// 0.83 of full power: (1000 + 30) x 0.83 / mass 2 x 0.02 s, less one or two steps of gravity.
		Assert.InRange(board.velocity.y, 8f, 8.5f);
		float rising = board.velocity.y;
		Touch(0.1f);
		Assert.Single(Engine.Seen, Kickflip);
		Assert.True(board.velocity.y < rising);
	}

	[Fact]
	public void ABoxReachingTheSkaterThrowsARagDollAndStopsTheLevel() {
		Game.Level();
		SpawnPool pool = PoolManager.Pools["Obsticles"];
		Engine.Run(3);
		Assert.Single(Engine.Seen, Crash);
		Assert.Null(GameObject.Find("Skater"));
		Assert.Null(GameObject.Find("PlayerSideColliders"));
		Assert.Null(GameObject.Find("BoundsCollider"));
		Assert.NotNull(GameObject.Find("BloodSplat"));
		Transform ragDoll = GameObject.Find("RagDoll").transform;
		Assert.Equal(-1.9f, ragDoll.position.y, 3);
		foreach (Rigidbody2D limb in ragDoll.GetComponentsInChildren<Rigidbody2D>()) {
			// One fixed step of a 250 force on a limb of mass 1 gives 250 / 1 x 0.02 = 5 along x.
			Assert.Equal(250 * 0.02f, limb.velocity.x, 3);
		}
		Assert.Equal(0, Speed("Floor_Front"));
		Assert.Equal(0, Speed("SkyScrapers"));
		int boxes = pool.spawned.Count;
		Touch(0.3f);
		Engine.Run(1);
		Assert.Equal(boxes, pool.spawned.Count);
		Assert.DoesNotContain(Engine.Seen, Kickflip);
	}

	[Fact]
	public void AFirstTriggerThatIsNoBoxNeitherCrashesNorSpendsTheCrash() {
		Game.Level();
		// A box with no tag and no body, placed on the side trigger, reaches it in the next
		// physics step. The test then checks that a later box still crashes.
		GameObject coin = new GameObject("Coin");
		coin.transform.position = GameObject.Find("PlayerSideColliders").transform.position;
		coin.AddComponent<BoxCollider2D>();
		Engine.Run(0.1f);
		Assert.DoesNotContain(Crash, Engine.Seen);
		Assert.NotNull(GameObject.Find("Skater"));
		Engine.Run(3);
		Assert.Single(Engine.Seen, Crash);
		Assert.Null(GameObject.Find("Skater"));
	}

	[Fact]
	public void TopBarLeaderboardReportsTheSavedScore() {
		Game.Level();
		PlayerPrefs.SetFloat("Score", 99.9f);
		Game.Click("Leaderboards");
		// The saved 99.9 is expected to be reported as its whole part, 99.
		Assert.Contains("score 99 reported to LEADERBOARD_ID_PLACEHOLDER", Engine.Seen);
		Assert.StartsWith("leaderboard LEADERBOARD_ID_PLACEHOLDER", Engine.Seen[Engine.Seen.Count - 1]);
	}
}
