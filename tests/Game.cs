using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene for the whole process, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game {

	/// <summary>Starts a scene the way the example does, with no sound muted and no saved prefs.</summary>
	public static void Open(string scene) {
		Scenes.Register();
		AudioListener.pause = false;
		PlayerPrefs.DeleteAll();
		Engine.Seen.Clear();
		Application.LoadLevel(scene);
		Engine.Frame();
	}

	/// <summary>Opens the Menu and clicks PLAY, as a player reaches the Level.</summary>
	public static void Level() {
		Open("Menu");
		Click("PLAY");
		Engine.Frame();
	}

	public static void Click(string name) {
		GameObject.Find(name).GetComponent<dfControl>().Click();
	}
}
