// Stand-in for the Unity engine's objects and components: only the members that the game's scripts,
// the start and the tests call. Nothing is rendered: art and sound are placeholders with a name.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		// Clones a GameObject with its components, fields copied, into the live scene.
		public static Object Instantiate (Object original) {
			GameObject from = (GameObject)original, copy = new GameObject (from.name + "(Clone)") { tag = from.tag };
			copy.components.Clear ();
			foreach (Component c in from.components)
				copy.components.Add (c.CopyTo (copy));
			foreach (Component c in copy.components)
				(c as MonoBehaviour)?.Send ("Awake");
			return copy;
		}

		// The object leaves the scene at the end of the frame.
		public static void Destroy (Object obj) { Player.destroyed.Add ((GameObject)obj); }
	}

	// A new GameObject is live; the start takes prefabs out of the scene.
	public class GameObject : Object {
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform> ();
			Player.live.Add (this);
		}

		public Transform transform { get { return GetComponent<Transform> (); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D> (); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D> (); } }

		public T GetComponent<T> () where T : Component { return (T)components.Find (c => c is T); }

		// Awake runs when a behaviour is added.
		public T AddComponent<T> () where T : Component, new () {
			T c = new T { gameObject = this };
			components.Add (c);
			(c as MonoBehaviour)?.Send ("Awake");
			return c;
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }

		internal Component CopyTo (GameObject owner) {
			Component c = (Component)MemberwiseClone ();
			c.gameObject = owner;
			return c;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		// Calls the named method after time seconds, then every repeatRate seconds, by scaled time.
		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			Player.invokes.Add (new Player.Invocation { target = this, method = methodName, due = Player.time + time, rate = repeatRate });
		}

		public void CancelInvoke (string methodName) {
			Player.invokes.RemoveAll (i => i.target == this && i.method == methodName);
		}

		// Calls a message method of the script by name, private ones too, when it has one.
		internal void Send (string methodName, params object[] args) {
			GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, args);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Quaternion rotation = new Quaternion (0, 0, 0, 1);

		// Turns by Euler angles in degrees about the object's own axes: z, then x, then y.
		public void Rotate (float xAngle, float yAngle, float zAngle) {
			rotation = rotation * Quaternion.AngleAxis (yAngle, Vector3.up) * Quaternion.AngleAxis (xAngle, new Vector3 (1, 0, 0)) * Quaternion.AngleAxis (zAngle, Vector3.forward);
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1;
	}

	// A circle of radius times localScale.x about the object's position.
	public class Collider2D : Behaviour {
		public float radius = 0.5f;

		internal float reach { get { return radius * System.Math.Abs (transform.localScale.x); } }

		internal bool Holds (Vector3 point, float margin) {
			Vector3 d = point - transform.position;
			float r = reach + margin;
			return d.x * d.x + d.y * d.y < r * r;
		}
	}

	public class Animator : Behaviour {
		public float speed = 1;
	}

	// A rectangle centred on transform.position and as large as transform.localScale, in viewport units.
	public class GUIElement : Behaviour {
		// Answers whether or not the element is enabled.
		public bool HitTest (Vector3 screenPosition) {
			Vector3 p = transform.position, s = transform.localScale;
			return System.Math.Abs (screenPosition.x / Screen.width - p.x) <= s.x / 2
				&& System.Math.Abs (screenPosition.y / Screen.height - p.y) <= s.y / 2;
		}
	}

	public class GUITexture : GUIElement {
		public Texture2D texture;
	}

	public class GUIText : GUIElement {
		public string text;
	}

	public class Texture2D : Object { }

	public class AudioClip : Object { }
}
