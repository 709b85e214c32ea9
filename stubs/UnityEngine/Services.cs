// Stand-in for the Unity engine's sound, log, web and saved-settings services: what the game does
// outward is printed on standard output, a line each; PlayerPrefs keeps int values in the text file
// PlayerPrefs.txt in the current folder, `key=value` a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;

namespace UnityEngine {
	public class AudioSource {
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) { Console.WriteLine ("Sound " + clip.name); }
	}

	public class AudioListener {
		public static bool pause;
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine ("Debug " + message); }
	}

	public class WWW {
		// Form encoding: a space becomes +.
		public static string EscapeURL (string s) { return WebUtility.UrlEncode (s); }
	}

	// Read and written on each call, so progress lasts from one start to the next and can be seeded.
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";

		static Dictionary<string, int> Read () {
			var values = new Dictionary<string, int> ();
			if (File.Exists (file))
				foreach (string line in File.ReadAllLines (file)) {
					string[] pair = line.Split ('=');
					if (pair.Length == 2 && int.TryParse (pair[1], out int value))
						values[pair[0].Trim ()] = value;
				}
			return values;
		}

		public static bool HasKey (string key) { return Read ().ContainsKey (key); }

		public static int GetInt (string key) { return Read ().GetValueOrDefault (key); }

		public static void SetInt (string key, int value) {
			Dictionary<string, int> values = Read ();
			values[key] = value;
			File.WriteAllLines (file, values.Select (p => p.Key + "=" + p.Value));
		}
	}
}
