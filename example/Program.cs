// The start: it plays the Unity player's part. It registers the scenes, built in code with blank
// placeholders for art and sound, loads MainMenu, then reads commands from standard input, a line
// each, until its end or Quit: `tap X Y`, `tap NAME`, `key NAME`, `wait S` and `show`.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Drives the game from a console in place of the Unity player. Start maps each scene name to a
/// builder, asks for MainMenu and runs two frames. Run then turns each line into input for the next
/// Player.Frame, into a count of frames, or into a listing of the live objects. Each builder makes
/// the scene's script and lets Fill give its public art, sound and GUI fields named placeholders,
/// placed by the places table. It then adds buttons, bodies and prefabs, and the prefabs are kept
/// out of the live list.
/// </summary>
public static class Program {
	// Where each GUI element lies, in viewport units: x, y, width, height. Others lie in the middle.
	static readonly Dictionary<string, (float, float, float, float)> places = new Dictionary<string, (float, float, float, float)> {
		// Centre x, y and size are fractions of the screen, which HitTest and ScreenPoint scale by
		// 800 by 480: soundGUI's centre is pixel (48, 432), and emptyTap spans the whole screen.
		["soundGUI"] = (0.06f, 0.9f, 0.08f, 0.12f),
		["fb"] = (0.94f, 0.9f, 0.08f, 0.12f),
		["share"] = (0.94f, 0.72f, 0.08f, 0.12f),
		["emptyTap"] = (0.5f, 0.5f, 1, 1),
		["pause"] = (0.05f, 0.92f, 0.08f, 0.12f),
		["reload"] = (0.94f, 0.92f, 0.1f, 0.12f),
		["Exit"] = (0.35f, 0.3f, 0.12f, 0.1f),
		["Replay"] = (0.5f, 0.3f, 0.12f, 0.1f),
		["levelchange"] = (0.65f, 0.3f, 0.12f, 0.1f),
	};

	public static void Main () {
		Start ();
		string line;
		// Quit is checked before each read, so a command that calls Application.Quit ends the loop
		// without waiting for another line.
		while (!Player.quit && (line = Console.ReadLine ()) != null) {
			try {
				Run (line);
			} catch (Exception e) {
				// A bad number, an unknown key or a name with no live object throws; the message
				// goes to standard error and the next line is read.
				Console.Error.WriteLine ("Cannot do '" + line + "': " + e.Message);
			}
		}
	}

	public static void Start () {
		Player.quit = false;
		Player.scenes["MainMenu"] = MainMenu;
		Player.scenes["Help"] = () => new GameObject ("HelpScreen").AddComponent<HelpScreen> ();
		for (int n = 1; n <= 25; n++)
			Player.scenes["Level" + n] = Level;
		Application.LoadLevel ("MainMenu");
		Player.Frame ();	// the load takes effect after this frame
		Player.Frame ();	// the menu's first frame
	}

	public static void Run (string line) {
		// Extra spaces give no empty words; a blank line gives none at all, so FirstOrDefault
		// yields null.
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault ()) {
		case "tap":
			// Three or more words tap at pixel X, Y; otherwise the tap lands on the screen point
			// of the first live object by that name. Frame clears the touch at its end, so only
			// the one frame after it sees the tap.
			Player.Tap (words.Length > 2 ? new Vector2 (float.Parse (words[1]), float.Parse (words[2])) : ScreenPoint (Player.live.First (go => go.name == words[1])));
			Player.Frame ();
			break;
		case "key":
			Player.Press (Enum.Parse<KeyCode> (words[1]));
			Player.Frame ();
			break;
		case "wait":
			// Seconds become whole frames of 0.02 s, so wait 31 runs 1550 frames; each frame adds
			// 0.02 times timeScale to scaled time, so with timeScale 0 the frames pass but scaled
			// time does not.
			for (int frames = (int)Math.Round (float.Parse (words[1]) / 0.02f); frames > 0 && !Player.quit; frames--)
				Player.Frame ();
			break;
		case "show":
			foreach (GameObject go in Player.live) {
				Vector3 p = go.transform.position, s = ScreenPoint (go);
				GUITexture texture = go.GetComponent<GUITexture> ();
				GUIText text = go.GetComponent<GUIText> ();
				Console.WriteLine ($"{go.name} tag={go.tag} world=({p.x:0.##}, {p.y:0.##}) screen=({s.x:0}, {s.y:0})"
					+ (texture == null ? "" : $" enabled={texture.enabled} texture={texture.texture?.name}")
					+ (text == null ? "" : $" text={text.text}"));
			}
			break;
		case null:
			break;
		default:
			Console.Error.WriteLine ("Commands: tap X Y, tap NAME, key NAME, wait S, show");
			break;
		}
	}

	// A GUI element's centre, else the object's position on the screen.
	static Vector3 ScreenPoint (GameObject go) {
		Vector3 p = go.transform.position;
		// GUI positions are screen fractions; other objects go through the camera at 48 pixels a
		// unit, so the Rifle at (0, -4.2) maps to (400, 38.4).
		return go.GetComponent<GUIElement> () != null ? new Vector3 (p.x * Screen.width, p.y * Screen.height, 0) : Camera.main.WorldToScreenPoint (p);
	}

	static void MainMenu () {
		MainMenuScrpt menu = new GameObject ("MainMenuScrpt").AddComponent<MainMenuScrpt> ();
		Fill (menu);
		menu.soundGUI.texture = menu.sound;
		// Buttons are world objects with a collider of radius 0.8 (38.4 pixels), not GUI elements:
		// ExitGUI at (6, -3.5) lies at pixel (688, 72).
		menu.PlayButtonGUI = Button ("PlayButtonGUI", 0, 1.5f);
		menu.HelpGUI = Button ("HelpGUI", 0, -0.5f);
		menu.moregames = Button ("moregames", 0, -2.5f);
		menu.ExitGUI = Button ("ExitGUI", 6, -3.5f);
	}

	static void Level () {
		MainController level = new GameObject ("MainController").AddComponent<MainController> ();
		Fill (level);
		level.pause.texture = level.pausetexture;
		Body (level.levelEntry.gameObject);
		level.clouds1 = Body (Place ("clouds1", -4, 3.5f));
		level.clouds2 = Body (Place ("clouds2", 6, 3.5f));
		level.Rifle = Place ("Rifle", 0, -4.2f);
		level.Mark = Place ("Mark", 0, 0);
		level.center = Place ("center", 0, -4.6f).transform;

		GameObject fifty = Prefab ("fifty"), blast = Prefab ("blast");
		AudioClip blastsound = new AudioClip { name = "blastsound" };
		// Fliers are prefabs, so only the copies made with Instantiate take part; radius is in
		// world units, scaled by localScale.x.
		level.chicken = Flier ("chicken", "Untagged", 2.5f);
		ChickenHitLogic chicken = level.chicken.AddComponent<ChickenHitLogic> ();
		chicken.tenPoints = Prefab ("tenPoints");
		chicken.thirtyPoints = Prefab ("thirtyPoints");
		level.plane = Flier ("plane", "plane", 0.8f);
		PlaneHitLogic plane = level.plane.AddComponent<PlaneHitLogic> ();
		plane.fifty = fifty;
		plane.blast = blast;
		plane.blastsound = blastsound;
		GameObject balloon = Flier ("Balloon", "Untagged", 0.5f);
		BalloonHitLogic balloonHit = balloon.AddComponent<BalloonHitLogic> ();
		balloonHit.fifty = fifty;
		balloonHit.blast = blast;
		balloonHit.blastsound = blastsound;
		Player.resources["Prefabs/Balloon"] = balloon;
		Player.resources["Prefabs/BlastedBalloon"] = Prefab ("BlastedBalloon");
		level.bulletFired = Prefab ("bulletFired", "bulletfired");
		level.bulletFired.AddComponent<Collider2D> ().radius = 0.1f;
		// Instantiate copies the Transform, so each bullet clone starts at center.
		level.bulletFired.transform.position = level.center.position;
	}

	// Fills a script's art, sound and GUI fields: each GUITexture and GUIText is a live object of
	// its own, and each placeholder is named after its field.
	static void Fill (MonoBehaviour script) {
		// Only public instance fields of these four types are filled; the field name also names
		// the placeholder and the GUI object, so `tap soundGUI` finds it.
		foreach (FieldInfo field in script.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public)) {
			Type type = field.FieldType;
			if (type == typeof (Texture2D))
				field.SetValue (script, new Texture2D { name = field.Name });
			else if (type == typeof (AudioClip))
				field.SetValue (script, new AudioClip { name = field.Name });
			else if (type == typeof (GUIText))
				field.SetValue (script, Gui (field.Name).AddComponent<GUIText> ());
			else if (type == typeof (GUITexture)) {
				GUITexture texture = Gui (field.Name).AddComponent<GUITexture> ();
				texture.texture = new Texture2D { name = field.Name };
				field.SetValue (script, texture);
			}
		}
	}

	static GameObject Gui (string name) {
		(float x, float y, float width, float height) = places.GetValueOrDefault (name, (0.5f, 0.5f, 0.1f, 0.1f));
		if (name.StartsWith ("bullet"))
			(x, y, width, height) = (0.04f * (name[^1] - '0'), 0.06f, 0.03f, 0.08f);
		GameObject go = Place (name, x, y);
		go.transform.localScale = new Vector3 (width, height, 1);
		return go;
	}

	static GameObject Place (string name, float x, float y) {
		GameObject go = new GameObject (name);
		go.transform.position = new Vector3 (x, y, 0);
		return go;
	}

	static GameObject Button (string name, float x, float y) {
		GameObject go = Place (name, x, y);
		go.AddComponent<Collider2D> ().radius = 0.8f;
		return go;
	}

	static GameObject Body (GameObject go) {
		go.AddComponent<Rigidbody2D> ().gravityScale = 0;
		return go;
	}

	// Prefabs and Resources entries are not live.
	static GameObject Prefab (string name, string tag = "Untagged") {
		GameObject go = Body (new GameObject (name) { tag = tag });
		// Out of the live list, the object gets no Update, no trigger and no tap; Instantiate
		// makes live copies.
		Player.live.Remove (go);
		return go;
	}

	static GameObject Flier (string name, string tag, float radius) {
		GameObject go = Prefab (name, tag);
		go.AddComponent<Collider2D> ().radius = radius;
		go.AddComponent<Animator> ();
		return go;
	}
}
