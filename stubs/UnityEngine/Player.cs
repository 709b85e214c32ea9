// Stand-in for the Unity player's loop: the live scene, the registered scenes and Resources entries,
// the invokes and the frame of 0.02 s (shared/design.md, The engine stand-in). The start and the
// tests register the scenes and drive the frames and the input through it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Player {
		public static readonly List<GameObject> live = new List<GameObject> ();
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		public static readonly Dictionary<string, Object> resources = new Dictionary<string, Object> ();
		// Set by Application.Quit: the start's command loop ends.
		public static bool quit;

		internal class Invocation {
			public MonoBehaviour target;
			public string method;
			public double due;
			public float rate;
		}

		internal static readonly List<Invocation> invokes = new List<Invocation> ();
		internal static readonly List<GameObject> destroyed = new List<GameObject> ();
		internal static string pendingLevel;
		// Scaled time since the start.
		internal static double time;
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)> ();

		// A touch that begins at a screen point, for the next frame.
		public static void Tap (Vector2 position) { Input.touch = new Touch { position = position, phase = TouchPhase.Began }; }

		// A key pressed for the next frame.
		public static void Press (KeyCode key) { Input.key = key; }

		public static void Frame () {
			Time.frameCount++;
			float dt = Time.deltaTime;
			time += dt;
			foreach (GameObject go in live.ToList ())
				foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour> ().ToList ())
					if (b.enabled) {
						if (!b.started) {
							b.started = true;
							b.Send ("Start");
						}
						b.Send ("Update");
					}
			foreach (Invocation i in invokes.ToList ())
				if (invokes.Contains (i) && i.due <= time + 1e-6) {
					i.due += i.rate;
					i.target.Send (i.method);
				}
			foreach (GameObject go in live) {
				Rigidbody2D body = go.rigidbody2D;
				if (body != null) {
					body.velocity.y -= 9.81f * body.gravityScale * dt;
					Transform t = go.transform;
					t.position = new Vector3 (t.position.x + body.velocity.x * dt, t.position.y + body.velocity.y * dt, t.position.z);
				}
			}
			var now = new HashSet<(Collider2D, Collider2D)> ();
			List<Collider2D> colliders = live.Select (go => go.collider2D).Where (c => c != null).ToList ();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders[i], b = colliders[j];
					// Triggers fire for any two overlapping colliders, enabled or not and with no
					// body needed, unlike Unity, which needs enabled colliders, one set as a
					// trigger and a Rigidbody2D on one of them.
					if (a.Holds (b.transform.position, b.reach) && now.Add ((a, b)) && !touching.Contains ((a, b))) {
						Trigger (a, b);
						Trigger (b, a);
					}
				}
			touching = now;
			foreach (GameObject go in destroyed.Distinct ().ToList ())
				Remove (go);
			destroyed.Clear ();
			Input.touch = null;
			Input.key = null;
			if (pendingLevel != null) {
				foreach (GameObject go in live.ToList ())
					Remove (go);
				invokes.Clear ();
				touching.Clear ();
				scenes[pendingLevel] ();
				Application.loadedLevelName = pendingLevel;
				pendingLevel = null;
			}
		}

		static void Trigger (Collider2D self, Collider2D other) {
			foreach (MonoBehaviour b in self.gameObject.components.OfType<MonoBehaviour> ().ToList ())
				b.Send ("OnTriggerEnter2D", other);
		}

		static void Remove (GameObject go) {
			if (!live.Remove (go))
				return;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour> ())
				b.Send ("OnDestroy");
			invokes.RemoveAll (i => i.target.gameObject == go);
		}
	}

	public static class Time {
		public static int frameCount;
		public static float timeScale = 1;
		/// <summary>
		/// A fixed 0.02 s per frame, unlike Unity, which measures each frame's real time before
		/// scaling it.
		/// </summary>
		public static float deltaTime { get { return 0.02f * timeScale; } }
	}

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum TouchPhase { Began }

	public enum KeyCode { Escape, DownArrow }

	public static class Input {
		internal static Touch? touch;
		internal static KeyCode? key;

		public static int touchCount { get { return touch == null ? 0 : 1; } }
		public static Touch GetTouch (int index) { return touch.Value; }
		public static bool GetKeyDown (KeyCode k) { return key == k; }
	}

	public static class Screen {
		/// <summary>
		/// A fixed 800 by 480, unlike Unity, which reports the real window.
		/// </summary>
		public const int width = 800, height = 480;
	}

	// Orthographic, size 5, centred on 0,0.
	public class Camera {
		public static readonly Camera main = new Camera ();
		const float pixelsPerUnit = Screen.height / 10f;

		public Vector3 ScreenToWorldPoint (Vector3 position) {
			return new Vector3 ((position.x - Screen.width / 2f) / pixelsPerUnit, (position.y - Screen.height / 2f) / pixelsPerUnit, 0);
		}

		public Vector3 WorldToScreenPoint (Vector3 position) {
			return new Vector3 (position.x * pixelsPerUnit + Screen.width / 2f, position.y * pixelsPerUnit + Screen.height / 2f, 0);
		}
	}

	public static class Physics2D {
		// The first live collider that holds the point, else null.
		public static Collider2D OverlapPoint (Vector2 point) {
			return Player.live.Select (go => go.collider2D).FirstOrDefault (c => c != null && c.Holds (point, 0));
		}
	}

	public static class Resources {
		public static Object Load (string path, Type systemTypeInstance) {
			// The type is ignored here, unlike Unity, which loads only an asset of that type.
			return Player.resources.GetValueOrDefault (path);
		}
	}

	public static class Application {
		public static string loadedLevelName;

		// Takes effect after the frame; a name with no scene changes nothing.
		public static void LoadLevel (string name) {
			Console.WriteLine ("LoadLevel " + name);
			if (Player.scenes.ContainsKey (name))
				Player.pendingLevel = name;
			else
				Console.Error.WriteLine ("Level '" + name + "' is not a registered scene");
		}

		public static void OpenURL (string url) { Console.WriteLine ("OpenURL " + url); }

		public static void Quit () {
			Console.WriteLine ("Quit");
			Player.quit = true;
		}
	}
}
