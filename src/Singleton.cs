using UnityEngine;

/// <summary>
/// Base of the game's managers: one instance per type, made on first use on its own object.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	private static T _instance;

	public static T Instance {
		get {
			// A destroyed instance compares equal to null, so a new scene gets a new one.
			if(_instance == null) {
				GameObject go = new GameObject(typeof(T).Name);
				// Awake is held back until the instance is stored, so code reached from Awake
				// gets this object instead of making a second one.
				go.SetActive(false);
				_instance = go.AddComponent<T>();
				go.SetActive(true);
			}
			return _instance;
		}
	}
}
