// Stand-in for iTween: MoveTo only. The tween is a component on the target, as in iTween; it moves
// the target linearly in game time (Time.deltaTime), and a new MoveTo replaces the running one.
using UnityEngine;

public class iTween : MonoBehaviour {
	Vector3 from, to;
	float time, elapsed;
	bool moving;

	public static void MoveTo (GameObject target, Vector3 position, float time) {
		iTween t = target.GetComponent<iTween>();	// added to the target if it has none
		t.from = target.transform.position;
		t.to = position;
		t.time = time;
		t.elapsed = 0f;
		t.moving = true;
	}

	void Update () {
		if (!moving) return;
		elapsed += Time.deltaTime;
		float k = elapsed >= time ? 1f : elapsed / time;
		transform.position = new Vector3(from.x + (to.x - from.x) * k, from.y + (to.y - from.y) * k, from.z + (to.z - from.z) * k);
		moving = k < 1f;
	}
}
