// Stand-in for Unity's scene objects: Object (with Unity's "fake null"), Component, Behaviour,
// MonoBehaviour, GameObject and Transform. The lifecycle itself is driven by FrameLoop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

/// <summary>
/// GameObjects and their components register with FrameLoop when made, and the == and bool
/// operators treat an object as null once FrameLoop sets its destroyed flag.
/// </summary>
public class Object {
	string _name;
	internal bool destroyed, dying;

	public virtual string name { get { return _name; } set { _name = value; } }

	static bool Alive (Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

	// A destroyed object compares equal to null.
	public static bool operator == (Object a, Object b) {
		if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) return !Alive(a) && !Alive(b);
		return ReferenceEquals(a, b);
	}
	public static bool operator != (Object a, Object b) { return !(a == b); }
	public static implicit operator bool (Object o) { return Alive(o); }
	public override bool Equals (object o) { return (o == null || o is Object) && this == (Object)o; }
	public override int GetHashCode () { return base.GetHashCode(); }
	public override string ToString () { return name + " (" + GetType().FullName + ")"; }

	public static void Destroy (Object obj) { FrameLoop.Destroy(obj); }
	/// <summary>
	/// Only a GameObject can be cloned here, since any other Object fails the cast, where Unity
	/// clones it; the overload below also drops the rotation.
	/// </summary>
	public static Object Instantiate (Object original) { return FrameLoop.Clone((GameObject)original, null); }
	public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
		return FrameLoop.Clone((GameObject)original, position);
	}
}

public class Component : Object {
	internal GameObject go;
	internal bool awoken, started;

	public GameObject gameObject { get { return go; } }
	public Transform transform { get { return go.transform; } }
	public override string name { get { return go.name; } set { go.name = value; } }
	public T GetComponent<T> () where T : Component { return go.GetComponent<T>(); }
	// Unity 4 shortcuts
	public AudioSource audio { get { return go.audio; } }
	public Renderer renderer { get { return go.renderer; } }
}

public class Behaviour : Component {
	public bool enabled { get; set; } = true;
}

public class MonoBehaviour : Behaviour {
	public Coroutine StartCoroutine (IEnumerator routine) { return FrameLoop.StartRoutine(this, routine); }
	// Unity stops only coroutines started by name; none can be started that way here, so this stops nothing.
	public void StopCoroutine (string methodName) {}
}

public sealed class Coroutine {
	internal MonoBehaviour owner;
	internal IEnumerator routine;
	internal int frame;
	internal bool done;
	internal Coroutine () {}
}

public sealed class WaitForFixedUpdate {}

public sealed class GameObject : Object {
	internal readonly List<Component> comps = new List<Component>();
	internal bool active = true;

	public GameObject () : this("New Game Object") {}
	public GameObject (string name) {
		this.name = name;
		FrameLoop.objects.Add(this);
		transform = new Transform();
		Attach(transform);
	}

	public Transform transform { get; private set; }
	public GameObject gameObject { get { return this; } }
	public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	public Renderer renderer { get { return GetComponent<Renderer>(); } }
	public bool activeSelf { get { return active; } }
	public bool activeInHierarchy {
		get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
	}

	/// <summary>
	/// Unlike Unity, no OnEnable or OnDisable message is sent.
	/// </summary>
	public void SetActive (bool value) {
		if (active == value) return;
		active = value;
		if (value) FrameLoop.Wake(this); else FrameLoop.StopInactive();
	}

	internal void Attach (Component c) {
		c.go = this;
		comps.Add(c);
		FrameLoop.comps.Add(c);
	}

	public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }

	public Component AddComponent (Type type) {
		var c = (Component)Activator.CreateInstance(type, true);
		Attach(c);
		// Placeholders for the inspector wiring the scene would supply.
		foreach (var f in type.GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			var ft = f.FieldType;
			bool isGo = ft == typeof(GameObject), isComp = typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract;
			if ((!isGo && !isComp) || f.GetValue(c) != null) continue;
			var child = new GameObject(f.Name);
			child.transform.parent = transform;
			f.SetValue(c, isGo ? (object)child : child.Get(ft, true));
		}
		FrameLoop.Added(c);
		if (activeInHierarchy) FrameLoop.Awake(c);
		return c;
	}

	internal Component Get (Type type, bool add) {
		foreach (var c in comps) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
		return add && !destroyed && !type.IsAbstract && !type.IsInterface ? AddComponent(type) : null;
	}

	// A missing component is added (the scene is not written, so it would have been there).
	public T GetComponent<T> () where T : Component { return (T)Get(typeof(T), true); }
	public T[] GetComponents<T> () where T : Component { return comps.Where(c => !c.destroyed).OfType<T>().ToArray(); }

	public void SendMessage (string methodName, object value = null) {
		bool got = false;
		if (activeInHierarchy)
			foreach (var c in comps.ToArray()) if (!c.destroyed && FrameLoop.Call(c, methodName, value)) got = true;
		if (!got) Debug.Log("SendMessage " + methodName + " has no receiver! (" + name + ")");
	}

	// First active object of that name; null if only inactive ones; a new root object if none has it.
	public static GameObject Find (string name) {
		GameObject any = null;
		foreach (var g in FrameLoop.objects) {
			if (g.destroyed || g.name != name) continue;
			if (g.activeInHierarchy) return g;
			any = g;
		}
		return any == null ? new GameObject(name) : null;
	}
}

public class Transform : Component {
	internal Transform up;
	internal readonly List<Transform> children = new List<Transform>();
	Vector3 euler;

	public Vector3 localPosition { get; set; }
	public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
	public Vector3 position {
		// World position only adds local positions, unlike Unity, which applies the parents' scale
		// and rotation: under a parent at (5,0,0) with scale 2, a local (1,0,0) gives (6,0,0)
		// here, not (7,0,0).
		get { return up == null ? localPosition : up.position + localPosition; }
		set { localPosition = up == null ? value : value - up.position; }
	}
	public Vector3 lossyScale {
		get {
			Vector3 s = localScale;
			if (up == null) return s;
			Vector3 p = up.lossyScale;
			return new Vector3(s.x * p.x, s.y * p.y, s.z * p.z);
		}
	}
	// Setting the parent keeps the world position, as in Unity.
	public Transform parent {
		get { return up; }
		set {
			Vector3 pos = position;
			if (up != null) up.children.Remove(this);
			up = value;
			if (value != null) value.children.Add(this);
			position = pos;
			if (gameObject.activeInHierarchy) FrameLoop.Wake(gameObject); else FrameLoop.StopInactive();
		}
	}
	public int childCount { get { return children.Count; } }
	public Transform GetChild (int index) { return children[index]; }
	public void Translate (Vector3 translation) { localPosition += translation; }
	public void Translate (float x, float y, float z) { Translate(new Vector3(x, y, z)); }
	/// <summary>
	/// The angles are only summed into a field that nothing reads, whereas Unity rotates the
	/// transform.
	/// </summary>
	public void Rotate (Vector3 eulerAngles) { euler += eulerAngles; }
}

}
