// Stand-in for the Unity engine's devices and services: Input, Time, AudioSource, Application,
// PlayerPrefs, Debug and WWW. A device prints one line for what it would do.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public enum KeyCode { None, Escape }

	public enum TouchPhase { Began, Moved, Ended, Canceled }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>
	/// The host sets the fields before a frame; all but mousePosition are cleared after it.
	/// </summary>
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseDown, mouseHeld, mouseUp;
		public static KeyCode keyDown;
		public static Touch[] touches = new Touch[0];

		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static bool GetKeyDown(KeyCode key) { return key == keyDown; }

		internal static void Clear() {
			mouseDown = mouseHeld = mouseUp = false;
			keyDown = KeyCode.None;
			touches = new Touch[0];
		}
	}

	public static class Time {
		public static float deltaTime { get { return 1f / 60f; } }
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;

		public void Play() {
			Console.WriteLine("sound: " + (clip ? clip.name : "none") + " on " + gameObject.name);
		}

		public void Stop() {
		}
	}

	public static class Application {
		public static int targetFrameRate;

		public static void OpenURL(string url) {
			Console.WriteLine("open: " + url);
		}

		/// <summary>
		/// Ends the frame loop.
		/// </summary>
		public static void Quit() {
			Console.WriteLine("quit");
			Engine.quit = true;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public class WWW {
		public static string EscapeURL(string s) {
			return System.Net.WebUtility.UrlEncode(s);
		}
	}

	/// <summary>
	/// Keeps its keys in a file in the working directory, read at first use and written by Save.
	/// </summary>
	public static class PlayerPrefs {
		public const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> keys;

		static Dictionary<string, int> Keys() {
			if (keys == null) {
				keys = new Dictionary<string, int>();
				if (File.Exists(file))
					foreach (string line in File.ReadAllLines(file)) {
						int at = line.LastIndexOf('=');
						keys[line.Substring(0, at)] = int.Parse(line.Substring(at + 1));
					}
			}
			return keys;
		}

		public static bool HasKey(string key) { return Keys().ContainsKey(key); }
		public static void SetInt(string key, int value) { Keys()[key] = value; }

		public static int GetInt(string key) {
			int value;
			Keys().TryGetValue(key, out value);
			return value;
		}

		public static void Save() {
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> k in Keys()) lines.Add(k.Key + "=" + k.Value);
			File.WriteAllLines(file, lines);
		}
	}
}
