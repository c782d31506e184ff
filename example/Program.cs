// The example: does the engine's part for the game's scripts. It builds the scenes from the project's own
// scripts, runs the frame loop of the stand-in engine and takes typed commands, one a line.
using System;
using System.Globalization;
using PathologicalGames;
using UnityEngine;

/// <summary>The game's scenes, built as the engine would load them: objects, names and components, no art.</summary>
public static class Scenes {

	public static void Register() {
		Engine.Scenes["Menu"] = Menu;
		Engine.Scenes["Level"] = Level;
	}

	// Each limb, then the markers that it holds; InitRagDoll joins them by these names.
	static readonly string[][] Limbs = {
		new[] { "Skater_Body", "_RightLegAnchor", "_LeftArmAnchor" },
		new[] { "Skater_LegRightTop", "_RightLegTopAnchor1", "_RightLegTopAnchor2" },
		new[] { "Skater_RightLegBottom", "_RightLegBottAnchor1", "_RightLegBottAnchor2" },
		new[] { "Skater_RightLegFoot", "_RightLegFootAnchor" },
		new[] { "Skater_ArmLeftTop", "_LeftArmTopAnchor1", "_LeftArmTopAnchor2" },
		new[] { "Skater_ArmLeftBottom", "_LeftArmBottomAnchor1", "_LeftArmBottomAnchor2" },
		new[] { "Skater_ArmLeftHand", "_LeftArmHandAnchor" },
	};

	static void Menu() {
		Camera();
		GameObject ragDoll = RagDoll("RagDoll", -4, 1, true);
		ragDoll.AddComponent<IntroThrow>();
		ragDoll.AddComponent<AudioSource>().clip = new AudioClip("intro");
		GameObject ground = Make("Ground", 0, -3);
		Box(ground, 30, 1);
		ground.AddComponent<AudioSource>();
		IntroAudio introAudio = ground.AddComponent<IntroAudio>();
		introAudio.collideAudio = new AudioClip("collide");
		introAudio.winAudio = new AudioClip("win");
		Button("PLAY").AddComponent<MainScreenButtons>();
		Button("LEADERBOARD").AddComponent<MainScreenButtons>();
		Button("MOREGAMES").AddComponent<MainScreenButtons>();
	}

	static void Level() {
		Camera();
		GameObject floor = Make("Floor_Front", 0, -4.5f);
		floor.tag = "Floor";
		floor.layer = 10;
		Box(floor, 40, 1);
		Scrolling(floor, 6, -10.24f);
		Scrolling(Make("SkyScrapers", 0, 0), 1, -20);

		// The spawn timer is worked out for boxes that move at 6 units a second; they are far off the
		// screen before their Scroll would set them back.
		GameObject box = Engine.Prefab(Make("Box", 0, 0));
		box.tag = "Obsticle";
		box.layer = 10;
		Box(box, 1.024f, 1.024f);
		Scrolling(box, 6, -1000);
		ObsticleManager obsticleManager = Make("ObsticleManager", 0, 0).AddComponent<ObsticleManager>();
		obsticleManager.floorColliderObject = floor;
		obsticleManager.boxGameObject = box.transform;
		Make("ObsticlePool", 0, 0).AddComponent<SpawnPool>().poolName = "Obsticles";

		// The board rests on the floor, its wheels at its bottom; the side trigger meets boxes, not the floor.
		GameObject board = Make("Skateboard", -5, -3.9f);
		board.AddComponent<Rigidbody2D>().mass = 2;
		Box(board, 1, 0.2f);
		board.AddComponent<AudioSource>();
		Skater skater = board.AddComponent<Skater>();
		skater.frontForcePosition = Make("FrontForce", 0.5f, 0, board.transform).transform;
		skater.backForcePosition = Make("BackForce", -0.5f, 0, board.transform).transform;
		board.AddComponent<SkaterControls>().kickflipAudio = new[] { new AudioClip("kickflip1"), new AudioClip("kickflip2") };
		Make("Skateboard_Wheel", -0.35f, -0.1f, board.transform);
		Make("Skateboard_WheelFront", 0.35f, -0.1f, board.transform);
		Make("Skater", 0, 1, board.transform).AddComponent<Animator>();
		Make("BoundsCollider", 0, 1, board.transform);
		GameObject side = Make("PlayerSideColliders", 0.3f, 0.7f, board.transform);
		Box(side, 0.8f, 1).isTrigger = true;
		side.AddComponent<AudioSource>();
		SkaterCollision collision = side.AddComponent<SkaterCollision>();
		collision.crashAudio1 = new AudioClip("crash");
		collision.bloodSplat = Engine.Prefab(Make("BloodSplat", 0, 0));
		collision.ragDollPrefab = Engine.Prefab(RagDoll("RagDoll", 0, 0, false));
		collision.ragDollPrefab.AddComponent<RagDollThrow>();

		Button("Leaderboards").AddComponent<TopButtons>();
		Button("Mute").AddComponent<TopButtons>();
	}

	static void Scrolling(GameObject g, float speed, float distance) {
		Scroll scroll = g.AddComponent<Scroll>();
		scroll.scrollSpeed = speed;
		scroll.scrollDistance = distance;
	}

	static void Camera() {
		Make("Main Camera", 0, 0).AddComponent<Camera>().gameObject.tag = "MainCamera";
	}

	/// <summary>A ragdoll of a body, a leg and an arm, each limb a body with a box and a joint.</summary>
	static GameObject RagDoll(string name, float x, float y, bool kinematic) {
		GameObject root = Make(name, x, y);
		int markers = 0;
		for (int i = 0; i < Limbs.Length; i++) {
			GameObject limb = Make(Limbs[i][0], 0, -0.3f * i, root.transform);
			limb.AddComponent<Rigidbody2D>().isKinematic = kinematic;
			Box(limb, 0.3f, 0.3f);
			if (i > 0) {
				limb.AddComponent<HingeJoint2D>();
			}
			for (int m = 1; m < Limbs[i].Length; m++) {
				markers++;
				Make(Limbs[i][m], 0.01f * markers, -0.01f * markers, limb.transform);
			}
		}
		root.AddComponent<InitRagDoll>();
		return root;
	}

	static GameObject Button(string name) {
		GameObject button = Make(name, 0, 0);
		button.AddComponent<dfSprite>().SpriteName = name;
		return button;
	}

	static BoxCollider2D Box(GameObject g, float width, float height) {
		BoxCollider2D box = g.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		return box;
	}

	static GameObject Make(string name, float x, float y, Transform parent = null) {
		GameObject made = new GameObject(name);
		made.transform.parent = parent;
		made.transform.localPosition = new Vector3(x, y);
		return made;
	}
}

static class Program {

	const string Help = "commands: click NAME, press, release, wait SECONDS, prefs KEY VALUE, show, load NAME";

	static void Main() {
		Scenes.Register();
		Application.LoadLevel("Menu");
		Engine.Frame();
		Console.WriteLine(Help);
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			try {
				switch (word.Length == 0 ? "" : word[0]) {
					case "click": GameObject.Find(word[1]).GetComponent<dfControl>().Click(); Engine.Frame(); break;
					case "press": Input.Press(); Engine.Frame(); break;
					case "release": Input.Release(); Engine.Frame(); break;
					case "wait": Engine.Run(float.Parse(word[1], CultureInfo.InvariantCulture)); break;
					case "prefs": PlayerPrefs.SetFloat(word[1], float.Parse(word[2], CultureInfo.InvariantCulture)); break;
					case "show": Show(); break;
					case "load": Application.LoadLevel(word[1]); Engine.Frame(); break;
					default: Console.WriteLine(Help); break;
				}
			}
			catch (Exception e) {
				Console.WriteLine("cannot do that: " + (e.InnerException ?? e).Message);
			}
		}
	}

	static void Show() {
		foreach (GameObject g in Engine.Objects) {
			HingeJoint2D joint = g.GetComponent<HingeJoint2D>();
			dfSprite sprite = g.GetComponent<dfSprite>();
			Console.WriteLine(g.name + " " + g.transform.position
				+ (joint ? " anchor " + joint.anchor + " connected " + joint.connectedAnchor : "")
				+ (sprite ? " sprite " + sprite.SpriteName : ""));
		}
	}
}
