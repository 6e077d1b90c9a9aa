// Stand-in for Unity's device and player services: Time, Debug, Random, Mathf, Screen, Input,
// Application, Handheld, TouchScreenKeyboard, and the sound/render/texture objects (state only).
using System;
using System.IO;

namespace UnityEngine {

public static class Time {
	public static float time { get; internal set; }
	public static float deltaTime { get; internal set; } = FrameLoop.Step;
	public static float timeScale { get; set; } = 1f;
}

public static class Debug {
	public static void Log (object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
}

public static class Random {
	internal static System.Random rng = new System.Random(0);
	// max is exclusive
	public static int Range (int min, int max) { return min >= max ? min : rng.Next(min, max); }
}

public static class Mathf {
	public static int Min (int a, int b) { return a < b ? a : b; }
}

public static class Screen {
	public static int width { get { return 720; } }
}

public enum KeyCode { Escape = 27 }

public static class Input {
	// The Android back key is the only key read; FrameLoop.PressBack presses it for one frame.
	public static bool GetKeyDown (KeyCode key) { return key == KeyCode.Escape && FrameLoop.backNow; }
}

public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

public static class Application {
	public static string persistentDataPath {
		get {
			string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
			dir = Path.GetFullPath(string.IsNullOrEmpty(dir) ? "./data" : dir);
			Directory.CreateDirectory(dir);
			return dir;
		}
	}
	public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
	public static void Quit () { FrameLoop.QuitRequested = true; }
}

public static class Handheld {
	public static void Vibrate () {}	// no vibrator here
}

public class TouchScreenKeyboard {
	public string text { get; internal set; }
	public bool done { get; internal set; }
	public static TouchScreenKeyboard Open (string text) {
		return FrameLoop.keyboard = new TouchScreenKeyboard { text = text };
	}
}

public class AudioClip : Object {}

// No sound device: only the playing state is kept.
public class AudioSource : Behaviour {
	public bool isPlaying { get; private set; }
	public void Play () { isPlaying = true; }
	public void Stop () { isPlaying = false; }
	public void PlayOneShot (AudioClip clip) {}
}

// No screen: only enabled is kept.
public class Renderer : Component {
	public bool enabled { get; set; } = true;
}

public class Texture2D : Object {
	public Texture2D (int width, int height) {}
	public void ReadPixels (Rect source, int destX, int destY) {}
}

}
