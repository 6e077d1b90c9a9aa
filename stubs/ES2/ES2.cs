// Stand-in for Easy Save 2 (ES2): reads keys kept as text, one file a key, at
// <Application.persistentDataPath>/es2/<key>. The game only reads (Exists, Load).
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class ES2 {
	static string PathOf (string key) { return Path.Combine(Application.persistentDataPath, "es2", key); }

	public static bool Exists (string key) { return File.Exists(PathOf(key)); }

	// Enums by name or number; other types through Convert (invariant culture).
	public static T Load<T> (string key) {
		string text = File.ReadAllText(PathOf(key)).Trim();
		if (typeof(T).IsEnum) return (T)Enum.Parse(typeof(T), text, true);
		return (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
	}
}
