// Stand-in for the Unity player's frame loop: the hooks the start and the other stand-ins drive
// (fixed-step frames, lifecycle messages, coroutines, deferred Destroy, Instantiate, back key, keyboard).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

public static class FrameLoop {
	public const float Step = 0.02f;

	internal static readonly List<GameObject> objects = new List<GameObject>();
	internal static readonly List<Component> comps = new List<Component>();
	static readonly List<Coroutine> routines = new List<Coroutine>();
	static readonly List<Action> posted = new List<Action>();
	static readonly List<Object> doomed = new List<Object>();
	static readonly Dictionary<(Type, string), (MethodInfo, bool)> methods = new Dictionary<(Type, string), (MethodInfo, bool)>();
	static bool inTick, backPending;
	static int frame;
	static double clock;	// game time kept in double so that Time.time does not drift
	internal static bool backNow;
	internal static TouchScreenKeyboard keyboard;

	public static event Action<Component> ComponentAdded;
	public static bool QuitRequested { get; internal set; }
	public static IEnumerable<GameObject> Objects {
		get { foreach (var g in objects.ToArray()) if (!g.destroyed) yield return g; }
	}

	// Runs in the next Tick, after its Starts and before its Updates, on the main thread; callable from any thread.
	public static void Post (Action action) { lock (posted) posted.Add(action); }
	public static void PressBack () { backPending = true; }
	public static void TypeText (string text) {
		if (keyboard == null) return;
		keyboard.text = text;
		keyboard.done = true;
	}

	public static void Tick () {
		inTick = true;
		frame++;
		backNow = backPending;
		backPending = false;
		// Start once, in the order components were added (those added meanwhile too); then the
		// frame's input and native messages; then Update.
		for (int i = 0; i < comps.Count; i++) {
			var c = comps[i];
			if (!c.started && Live(c)) { c.started = true; Call(c, "Start", null); }
		}
		Action[] acts;
		lock (posted) { acts = posted.ToArray(); posted.Clear(); }
		foreach (var a in acts) {
			try { a(); } catch (Exception e) { LogException(e); }
		}
		int n = comps.Count;
		for (int i = 0; i < n; i++) {
			var c = comps[i];
			if (c.started && Live(c)) Call(c, "Update", null);
		}
		// Coroutines resume at the next fixed step; none runs while time stands still.
		foreach (var r in routines.ToArray())
			if (!r.done && r.frame < frame && (Time.timeScale != 0f || !(r.routine.Current is WaitForFixedUpdate))) Advance(r);
		Time.deltaTime = Step * Time.timeScale;
		Time.time = (float)(clock += Step * (double)Time.timeScale);
		while (doomed.Count > 0) {
			var d = doomed.ToArray();
			doomed.Clear();
			foreach (var o in d) Kill(o);
		}
		objects.RemoveAll(g => g.destroyed);
		comps.RemoveAll(c => c.destroyed);
		routines.RemoveAll(r => r.done);
		backNow = false;
		inTick = false;
	}

	public static void ApplicationPause (bool paused) { Broadcast("OnApplicationPause", paused); }
	public static void ApplicationQuit () { Broadcast("OnApplicationQuit", null); }

	public static void Reset () {
		foreach (var g in objects.ToArray()) if (g.transform.parent == null) Kill(g);
		foreach (var g in objects.ToArray()) Kill(g);
		objects.Clear();
		comps.Clear();
		routines.Clear();
		doomed.Clear();
		lock (posted) posted.Clear();
		Time.time = 0f;
		clock = 0;
		Time.timeScale = 1f;
		Time.deltaTime = Step;
		Random.rng = new System.Random(0);
		QuitRequested = backPending = backNow = inTick = false;
		keyboard = null;
		frame = 0;
	}

	static void Broadcast (string message, object arg) {
		foreach (var c in comps.ToArray()) if (c.awoken && !c.destroyed && c.go.activeInHierarchy) Call(c, message, arg);
	}

	static bool Live (Component c) {
		var b = c as Behaviour;
		return c.awoken && !c.destroyed && (b == null || b.enabled) && c.go.activeInHierarchy;
	}

	// Messages are found by name, private ones included, in the most derived class first; 0 or 1 parameter.
	internal static bool Call (Component c, string name, object arg) {
		var key = (c.GetType(), name);
		(MethodInfo m, bool hasArg) e;
		if (!methods.TryGetValue(key, out e)) {
			for (var t = c.GetType(); e.m == null && t != typeof(Object); t = t.BaseType)
				foreach (var mi in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					int count = mi.GetParameters().Length;
					if (mi.Name == name && count <= 1) { e = (mi, count == 1); break; }
				}
			methods[key] = e;
		}
		if (e.m == null) return false;
		try { e.m.Invoke(c, e.hasArg ? new object[] { arg } : null); }
		catch (Exception ex) { LogException(ex); }
		return true;
	}

	// An exception in a script is logged and the frame goes on, as in Unity.
	static void LogException (Exception e) {
		Console.Error.WriteLine(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
	}

	internal static void Added (Component c) { if (ComponentAdded != null) ComponentAdded(c); }

	internal static void Awake (Component c) {
		if (c.awoken) return;
		c.awoken = true;
		Call(c, "Awake", null);
	}

	// Awakes the components of an object that has become active in the hierarchy.
	internal static void Wake (GameObject g) {
		if (!g.activeInHierarchy) return;
		foreach (var c in g.comps.ToArray()) if (!c.destroyed) Awake(c);
		foreach (var t in g.transform.children.ToArray()) Wake(t.gameObject);
	}

	internal static Coroutine StartRoutine (MonoBehaviour owner, IEnumerator routine) {
		if (!owner.gameObject.activeInHierarchy) {
			Console.Error.WriteLine("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
			return null;
		}
		var r = new Coroutine { owner = owner, routine = routine };
		routines.Add(r);
		Advance(r);
		return r;
	}

	static void Advance (Coroutine r) {
		if (!r.owner || !r.owner.gameObject.activeInHierarchy) { r.done = true; return; }
		r.frame = frame;
		try { if (!r.routine.MoveNext()) r.done = true; }
		catch (Exception e) { r.done = true; LogException(e); }
	}

	// Coroutines stop when their object is deactivated.
	internal static void StopInactive () {
		foreach (var r in routines) if (!r.done && !(r.owner && r.owner.gameObject.activeInHierarchy)) r.done = true;
	}

	// Destroy takes effect at the end of the frame (at once between frames).
	internal static void Destroy (Object o) {
		if (!o) return;
		if (inTick) doomed.Add(o); else Kill(o);
	}

	static void Kill (Object o) {
		if (!o || o.dying) return;
		var c = o as Component;
		if (c != null) {
			c.dying = true;
			if (c.awoken) Call(c, "OnDestroy", null);
			c.destroyed = true;
			c.go.comps.Remove(c);
			return;
		}
		var g = (GameObject)o;
		var all = new List<GameObject>();
		Collect(g, all);
		foreach (var x in all) x.dying = true;
		foreach (var x in all) foreach (var k in x.comps.ToArray()) if (k.awoken) Call(k, "OnDestroy", null);
		if (g.transform.up != null) g.transform.up.children.Remove(g.transform);
		foreach (var x in all) {
			x.destroyed = true;
			foreach (var k in x.comps) k.destroyed = true;
		}
		StopInactive();
	}

	static void Collect (GameObject g, List<GameObject> all) {
		all.Add(g);
		foreach (var t in g.transform.children) Collect(t.gameObject, all);
	}

	// Instantiate: clones the hierarchy and its components; references into the clone point at the clones.
	internal static GameObject Clone (GameObject original, Vector3? position) {
		var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
		var sources = new List<Component>();
		var root = Copy(original, null, map, sources);
		root.name = original.name + "(Clone)";
		if (position.HasValue) root.transform.localPosition = position.Value;
		foreach (var s in sources) {
			var d = (Component)map[s];
			if (s is Behaviour) ((Behaviour)d).enabled = ((Behaviour)s).enabled;
			if (s is Renderer) ((Renderer)d).enabled = ((Renderer)s).enabled;
			for (var t = s.GetType(); t.Namespace != "UnityEngine" || t.Assembly != typeof(Object).Assembly; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (!typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(d, Remap(f.GetValue(s), map));
		}
		foreach (var s in sources) {
			var d = (Component)map[s];
			if (d.go.activeInHierarchy) Awake(d);
		}
		return root;
	}

	static GameObject Copy (GameObject s, Transform parent, Dictionary<Object, Object> map, List<Component> sources) {
		var g = new GameObject(s.name) { active = s.active };
		map[s] = g;
		map[s.transform] = g.transform;
		g.transform.localPosition = s.transform.localPosition;
		g.transform.localScale = s.transform.localScale;
		g.transform.up = parent;
		if (parent != null) parent.children.Add(g.transform);
		foreach (var c in s.comps.ToArray()) {
			if (c is Transform || c.destroyed) continue;
			var k = (Component)Activator.CreateInstance(c.GetType(), true);
			g.Attach(k);
			map[c] = k;
			sources.Add(c);
		}
		foreach (var t in s.transform.children.ToArray()) Copy(t.gameObject, g.transform, map, sources);
		return g;
	}

	// Lists and arrays are copied (as Unity's serialisation does) with their object references re-pointed.
	static object Remap (object v, Dictionary<Object, Object> map) {
		var o = v as Object;
		if (!ReferenceEquals(o, null)) { Object k; return map.TryGetValue(o, out k) ? k : v; }
		var a = v as Array;
		if (a != null) {
			a = (Array)a.Clone();
			for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
			return a;
		}
		var l = v as IList;
		if (l != null && v.GetType().IsGenericType) {
			var n = (IList)Activator.CreateInstance(v.GetType());
			foreach (var x in l) n.Add(Remap(x, map));
			return n;
		}
		return v;
	}
}

}
