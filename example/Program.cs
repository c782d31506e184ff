// The example: does the engine's part for the game's scripts. It builds the scenes from the project's own
// scripts, runs the frame loop of the stand-in engine and takes typed commands, one a line.
using System;
using System.Globalization;
using UnityEngine;

/// <summary>The game's scenes, built as the engine would load them: objects, names and components, no art.</summary>
public static class Scenes {

	public static void Register() {
		Engine.Scenes["Menu"] = Menu;
		Engine.Scenes["Level"] = Level;
	}

	static void Menu() {
	}

	static void Level() {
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
		Console.WriteLine(Help);
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			try {
				switch (word.Length == 0 ? "" : word[0]) {
					case "click": GameObject.Find(word[1]).GetComponent<dfControl>().Click(); break;
					case "press": Input.Press(); Engine.Frame(); break;
					case "release": Input.Release(); Engine.Frame(); break;
					case "wait": Engine.Run(float.Parse(word[1], CultureInfo.InvariantCulture)); break;
					case "prefs": PlayerPrefs.SetFloat(word[1], float.Parse(word[2], CultureInfo.InvariantCulture)); break;
					case "show": Show(); break;
					case "load": Application.LoadLevel(word[1]); break;
					default: Console.WriteLine(Help); break;
				}
			}
			catch (Exception e) {
				Console.WriteLine("cannot do that: " + e.Message);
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
