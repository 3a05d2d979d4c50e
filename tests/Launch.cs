using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// The scripts keep their state in static fields: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Launches the game as a new process would: static fields as they start, the scene as the
/// example builds it, then the engine stand-in's frames. What the game prints is kept in log.
/// </summary>
public static class Launch {
	static StringWriter log = new StringWriter();

	public static void Fresh(bool newPhone = true, bool touch = false) {
		Reset(newPhone);
		Start(touch);
	}

	/// <summary>
	/// Launches n times on a new phone and returns after the last.
	/// </summary>
	public static void Nth(int n) {
		for (int i = 1; i <= n; i++) Fresh(i == 1);
	}

	static Dictionary<FieldInfo, object> initial;

	/// <summary>
	/// Static fields back to the values a new process starts with; with newPhone, no saved keys.
	/// </summary>
	public static void Reset(bool newPhone) {
		if (newPhone) File.Delete(PlayerPrefs.file);
		if (initial == null) {
			initial = new Dictionary<FieldInfo, object>();
			foreach (Assembly a in new Assembly[] { typeof(GUIManager).Assembly, typeof(Engine).Assembly, typeof(Scene).Assembly })
				foreach (Type t in a.GetTypes().Where(t => !t.ContainsGenericParameters)) {
					RuntimeHelpers.RunClassConstructor(t.TypeHandle);
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
						if (!f.IsLiteral && !f.IsInitOnly) initial[f] = f.GetValue(null);
				}
		}
		foreach (KeyValuePair<FieldInfo, object> field in initial) {
			field.Key.SetValue(null, field.Value);
			// The collections the stand-ins start with are empty.
			MethodInfo clear = field.Value == null ? null : field.Value.GetType().GetMethod("Clear", Type.EmptyTypes);
			if (clear != null) clear.Invoke(field.Value, null);
		}
		log = new StringWriter();
		Console.SetOut(log);
	}

	public static void Start(bool touch = false) {
		Scene.Build(touch);
		Host.Frames(1);
	}

	/// <summary>
	/// What was printed since the last call.
	/// </summary>
	public static string Log() {
		string text = log.ToString();
		log.GetStringBuilder().Clear();
		return text;
	}

	public static bool Shown(string name) {
		return GameObject.Find(name) != null;
	}

	public static string Sprite(string name) {
		return GameObject.Find(name).GetComponent<SpriteRenderer>().sprite.name;
	}
}
