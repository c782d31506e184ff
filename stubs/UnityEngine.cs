// Stand-in for the Unity engine, not the engine itself: only the types and members that src/ calls, a plain
// frame loop (60 frames and 50 physics steps a second) that a console host drives, and a log of what a
// player would see or hear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {

	/// <summary>
	/// The host's side: scene builders by name, the objects of the open scene, the frame loop and the log.
	/// </summary>
	public static class Engine {

		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static readonly List<GameObject> Objects = new List<GameObject>();
		public static readonly List<string> Seen = new List<string>();
		static readonly List<Routine> routines = new List<Routine>();
		static int frame, fixedSteps;

		class Routine {
			public Component owner;
			public IEnumerator body;
			public bool invoke;
			public float until;
			public int frame;
		}

		/// <summary>Something a player would see or hear: printed, and kept for tests.</summary>
		public static void Log(string line) {
			Seen.Add(line);
			Console.WriteLine(line);
		}

		/// <summary>Takes an object and its children out of the scene, so it serves as a prefab.</summary>
		public static GameObject Prefab(GameObject prefab) {
			foreach (Transform t in prefab.transform.GetComponentsInChildren<Transform>()) {
				Objects.Remove(t.gameObject);
			}
			return prefab;
		}

		internal static void Load(string name) {
			foreach (GameObject g in Objects) {
				g.destroyed = true;
			}
			Objects.Clear();
			routines.Clear();
			Physics2D.contacts.Clear();
			Random.random = new System.Random(1);
			Scenes[name]();
		}

		public static void Run(float seconds) {
			for (int i = (int)Math.Round(seconds * 60); i > 0; i--) {
				Frame();
			}
		}

		public static void Frame() {
			Time.time = ++frame / 60f;
			// Awake and OnEnable are never sent in this stub, whereas Unity sends both to each
			// behaviour before its Start.
			Each("Start");
			while (fixedSteps < frame * 5 / 6) {
				fixedSteps++;
				Each("FixedUpdate");
				Physics2D.Step();
			}
			Each("Update");
			foreach (Routine r in routines.ToArray()) {
				if (r.owner.gameObject.destroyed) {
					routines.Remove(r);
				}
				else if (r.frame < frame && Time.time >= r.until && routines.Contains(r)) {
					Step(r);
				}
			}
			Input.NextFrame();
		}

		// Start runs once for each behaviour that has not started; the other messages only reach started ones.
		static void Each(string message) {
			foreach (GameObject g in Objects.ToArray()) {
				foreach (Component c in g.components.ToArray()) {
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null || g.destroyed || b.started == (message == "Start")) {
						continue;
					}
					b.started = true;
					Call(b, message);
				}
			}
		}

		internal static void Call(MonoBehaviour b, string message, params object[] args) {
			MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) {
				m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
			}
		}

		internal static void StartRoutine(Component owner, IEnumerator body, bool invoke) {
			Routine r = new Routine { owner = owner, body = body, invoke = invoke };
			routines.Add(r);
			Step(r);
		}

		internal static void CancelInvokes(Component owner) {
			routines.RemoveAll(r => r.owner == owner && r.invoke);
		}

		static void Step(Routine r) {
			r.frame = frame;
			if (!r.body.MoveNext()) {
				routines.Remove(r);
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.until = wait == null ? 0 : Time.time + wait.seconds;
		}

		internal static List<T> All<T>() where T : Component {
			List<T> all = new List<T>();
			foreach (GameObject g in Objects) {
				foreach (Component c in g.components) {
					if (c is T) {
						all.Add((T)c);
					}
				}
			}
			return all;
		}
	}

	public class Object {

		internal bool destroyed;
		string objectName;

		public string name {
			get { Component c = this as Component; return c != null ? c.gameObject.name : objectName; }
			set { Component c = this as Component; if (c != null) c.gameObject.name = value; else objectName = value; }
		}

		/// <summary>False for null and for what has been destroyed.</summary>
		public static implicit operator bool(Object o) {
			Component c = o as Component;
			return o != null && !(c != null ? c.gameObject.destroyed : o.destroyed);
		}

		/// <summary>
		/// The rotation argument is ignored here, while Unity applies it to the copy.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			Component c = original as Component;
			GameObject source = c != null ? c.gameObject : (GameObject)original;
			GameObject copy = Copy(source, null);
			copy.transform.position = position;
			return c != null ? copy.components[source.components.IndexOf(c)] : copy;
		}

		static GameObject Copy(GameObject source, Transform parent) {
			GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			foreach (Component c in source.components) {
				if (c != source.transform) {
					// MemberwiseClone keeps every reference field as it was, so a field that
					// points into the source tree still points there. Unity instead redirects such
					// references to the matching parts of the copy.
					copy.components.Add(c.Clone(copy));
				}
			}
			foreach (Transform child in source.transform.children) {
				Copy(child.gameObject, copy.transform);
			}
			return copy;
		}

		/// <summary>
		/// Takes effect at once and accepts only a GameObject. Unity also destroys components, and
		/// it delays destruction until after the current Update loop.
		/// </summary>
		public static void Destroy(Object obj) {
			GameObject g = (GameObject)obj;
			g.transform.parent = null;
			foreach (Transform t in Engine.Prefab(g).transform.GetComponentsInChildren<Transform>()) {
				t.gameObject.destroyed = true;
			}
		}
	}

	public class GameObject : Object {

		public string tag = "Untagged";
		public int layer;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			Engine.Objects.Add(this);
		}

		public Transform transform {
			get { return (Transform)components[0]; }
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component {
			return components.Find(c => c is T) as T;
		}

		/// <summary>
		/// Matches the whole name only, whereas Unity's Find also accepts a path of names joined by
		/// slashes.
		/// </summary>
		public static GameObject Find(string name) {
			return Engine.Objects.Find(g => g.name == name);
		}

		/// <summary>Calls the named method, private ones too, on each behaviour of this object.</summary>
		internal void Send(string message, params object[] args) {
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour && !destroyed) {
					Engine.Call((MonoBehaviour)c, message, args);
				}
			}
		}
	}

	public class Component : Object {

		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		/// <summary>
		/// Read-only here, while Unity's Component.tag can also be set.
		/// </summary>
		public string tag {
			get { return gameObject.tag; }
		}

		public AudioSource audio {
			get { return GetComponent<AudioSource>(); }
		}

		public Rigidbody2D rigidbody2D {
			get { return GetComponent<Rigidbody2D>(); }
		}

		public bool CompareTag(string tag) {
			return gameObject.tag == tag;
		}

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : Component {
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>This object's components first, then its children's, depth first.</summary>
		public T[] GetComponentsInChildren<T>() where T : Component {
			List<T> found = new List<T>();
			Collect(transform, found);
			return found.ToArray();
		}

		static void Collect<T>(Transform t, List<T> found) where T : Component {
			foreach (Component c in t.gameObject.components) {
				if (c is T) {
					found.Add((T)c);
				}
			}
			foreach (Transform child in t.children) {
				Collect(child, found);
			}
		}

		internal Component Clone(GameObject owner) {
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	/// <summary>Position only: no rotation or scale.</summary>
	public class Transform : Component {

		public Vector3 localPosition;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) {
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add(this);
				}
			}
		}

		public Transform root {
			get { return parentTransform == null ? this : parentTransform.root; }
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public void Translate(Vector3 translation) {
			position = position + translation;
		}
	}

	public class MonoBehaviour : Component {

		internal bool started;

		public void StartCoroutine(IEnumerator routine) {
			Engine.StartRoutine(this, routine, false);
		}

		/// <summary>Stops only coroutines that were started by name; src/ starts none that way.</summary>
		public void StopCoroutine(string methodName) {
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.StartRoutine(this, Repeat(methodName, time, repeatRate), true);
		}

		public void CancelInvoke() {
			Engine.CancelInvokes(this);
		}

		IEnumerator Repeat(string methodName, float time, float repeatRate) {
			for (float due = Time.time + time; ; due += repeatRate) {
				while (Time.time < due) {
					yield return null;
				}
				Engine.Call(this, methodName);
			}
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 up { get { return new Vector2(0, 1); } }
		public static Vector2 right { get { return new Vector2(1, 0); } }

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

		public override string ToString() {
			return FormattableString.Invariant($"({x:0.###}, {y:0.###})");
		}
	}

	/// <summary>A 2D game needs no depth here: x and y only.</summary>
	public struct Vector3 {
		public float x, y;

		public Vector3(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y); }

		public override string ToString() {
			return ((Vector2)this).ToString();
		}
	}

	public struct Quaternion {
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public static class Time {
		public static float time { get; internal set; }
		/// <summary>
		/// Fixed at 0.02 seconds here; in Unity that value is only the default and can be changed.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.02f; } }
	}

	/// <summary>Repeatable: each scene starts from the same seed.</summary>
	public static class Random {
		internal static System.Random random;

		public static int Range(int min, int max) {
			return random.Next(min, max);
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public TouchPhase phase;
	}

	/// <summary>One touch at most, which the host presses and releases.</summary>
	public static class Input {
		static TouchPhase? phase;

		public static int touchCount { get { return phase == null ? 0 : 1; } }

		public static Touch GetTouch(int index) {
			return new Touch { phase = phase.Value };
		}

		public static void Press() { phase = TouchPhase.Began; }
		public static void Release() { phase = TouchPhase.Ended; }

		internal static void NextFrame() {
			phase = phase == TouchPhase.Began ? TouchPhase.Stationary : phase == TouchPhase.Ended ? null : phase;
		}
	}

	public class AudioClip : Object {
		public AudioClip(string name) {
			this.name = name;
		}
	}

	/// <summary>A sound played is logged as "sound OBJECT CLIP VOLUME"; nothing is heard while the listener is paused.</summary>
	public class AudioSource : Component {
		public AudioClip clip;
		public float volume = 1;

		public void PlayOneShot(AudioClip clip) {
			if (!AudioListener.pause) {
				Engine.Log(FormattableString.Invariant($"sound {name} {clip.name} {volume}"));
			}
		}

		public void PlayDelayed(float delay) {
			Engine.StartRoutine(this, Delayed(delay), false);
		}

		IEnumerator Delayed(float delay) {
			yield return new WaitForSeconds(delay);
			PlayOneShot(clip);
		}
	}

	public static class AudioListener {
		public static bool pause;
	}

	/// <summary>Plays no animation.</summary>
	public class Animator : Component {
		public void SetBool(string name, bool value) {
		}
	}

	/// <summary>An orthographic camera of size 5 on a 16:9 screen.</summary>
	public class Camera : Component {
		public static Camera main {
			get { return Engine.All<Camera>().Find(c => c.CompareTag("MainCamera")); }
		}

		public Vector3 ViewportToWorldPoint(Vector3 point) {
			return transform.position + new Vector3((point.x - 0.5f) * 10 * 16 / 9, (point.y - 0.5f) * 10);
		}
	}

	/// <summary>Draws nothing.</summary>
	public static class Debug {
		public static void DrawRay(Vector3 start, Vector3 direction) {
		}
	}

	public static class Application {
		public static void LoadLevel(string name) {
			Engine.Log("level " + name);
			Engine.Load(name);
		}

		/// <summary>
		/// Only logs the address in this stub, where Unity opens it.
		/// </summary>
		public static void OpenURL(string url) {
			Engine.Log("open " + url);
		}
	}

	/// <summary>Kept in memory only.</summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public static float GetFloat(string key) {
			float value;
			return floats.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetFloat(string key, float value) {
			floats[key] = value;
		}

		public static void DeleteAll() {
			floats.Clear();
		}
	}

	public static class Social {
		public static ISocialPlatform Active;

		public static ILocalUser localUser {
			get { return Active.localUser; }
		}

		public static void ReportScore(long score, string board, Action<bool> callback) {
			Active.ReportScore(score, board, callback);
		}
	}
}

namespace UnityEngine.SocialPlatforms {

	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
	}

	public interface ILocalUser {
		void Authenticate(Action<bool> callback);
	}
}
