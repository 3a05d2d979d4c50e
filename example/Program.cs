// The host's part, and the program's start: it builds the scene, runs the engine stand-in's
// frames, turns typed commands into clicks, taps and keys, and prints what the screen shows.
using System;
using System.Globalization;
using UnityEngine;

public static class Host {

	static Vector3 pointer;

	/// <summary>
	/// Reads "click NAME", "key Escape" and "wait SECONDS", one a line, until the input ends or
	/// the game quits. "--touch" makes the clicks come as touches.
	/// </summary>
	public static void Main(string[] args) {
		Scene.Build(Array.IndexOf(args, "--touch") >= 0);
		Frames(1);
		PrintScreen();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			string[] words = line.Trim().Split(' ', 2);
			KeyCode key;
			float seconds;
			if (words.Length == 2 && words[0] == "click")
				Click(words[1]);
			else if (words.Length == 2 && words[0] == "key" && Enum.TryParse(words[1], out key))
				Key(key);
			else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
				Wait(seconds);
			else if (words[0] != "")
				Console.WriteLine("commands: click NAME, key Escape, wait SECONDS");
			PrintScreen();
		}
	}

	public static void Frames(int count) {
		for (int i = 0; i < count && !Engine.quit; i++) Engine.Frame();
	}

	public static void Wait(float seconds) {
		Frames((int)Math.Round(seconds * 60));
	}

	public static void Key(KeyCode key) {
		Input.keyDown = key;
		Frames(1);
	}

	public static bool Click(string name) {
		if (!Press(name)) return false;
		Release();
		return true;
	}

	/// <summary>
	/// Puts the mouse button or a finger down over the visible object NAME, for one frame.
	/// </summary>
	public static bool Press(string name) {
		GameObject target = GameObject.Find(name);
		if (target == null) {
			Console.WriteLine(name + " is not on the screen");
			return false;
		}
		PressAt(Camera.main.WorldToScreenPoint(target.transform.position));
		return true;
	}

	public static void PressAt(Vector3 screenPoint) {
		pointer = screenPoint;
		if (Touching())
			Input.touches = new Touch[] { new Touch { position = pointer, phase = TouchPhase.Began } };
		else {
			Input.mousePosition = pointer;
			Input.mouseDown = Input.mouseHeld = true;
		}
		Frames(1);
	}

	/// <summary>
	/// Lifts the button or the finger where it was put down, for one frame.
	/// </summary>
	public static void Release() {
		if (Touching())
			Input.touches = new Touch[] { new Touch { position = pointer, phase = TouchPhase.Ended } };
		else
			Input.mouseUp = true;
		Frames(1);
	}

	static bool Touching() {
		return GameObject.Find("InputManager").GetComponent<InputManager>().useTouch;
	}

	/// <summary>
	/// Each visible object with a sprite, a colour or a text, by name and position.
	/// </summary>
	public static void PrintScreen() {
		Console.WriteLine("screen:");
		foreach (GameObject g in Engine.Active()) {
			SpriteRenderer r = g.GetComponent<SpriteRenderer>();
			TextMesh t = g.GetComponent<TextMesh>();
			string shown = "";
			if (r && r.enabled && r.sprite) shown += " sprite " + r.sprite.name;
			if (r && r.enabled && r.color != Color.white) shown += " colour " + r.color;
			if (t) shown += " text \"" + t.text + "\"";
			if (shown != "") Console.WriteLine("  " + g.name + " " + g.transform.position + shown);
		}
	}
}
