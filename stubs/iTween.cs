// A small working replacement for the iTween tweening library, which is not here: MoveTo only,
// with the arguments and eases that the scripts pass. Each tween runs as a component in the
// player loop.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { easeOutBack, easeInBack }
	public enum LoopType { none, loop }

	Hashtable args;
	float elapsed;
	bool running;
	Vector3 from;

	public static Hashtable Hash(params object[] args) {
		Hashtable hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	// After "delay" the object moves to the "x", "y" and "z" given over "time".
	public static void MoveTo(GameObject target, Hashtable args) {
		target.AddComponent<iTween>().args = args;
	}

	float Arg(string key, float otherwise) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;

	void Update() {
		elapsed += Time.deltaTime;
		float t = elapsed - Arg("delay", 0f);
		if (t < 0f)
			return;
		if (!running) {
			// A tween that starts ends those running on its object.
			foreach (Component other in gameObject.components.ToArray())
				if (other is iTween tween && tween.running)
					Destroy(other);
			running = true;
			from = transform.position;
		}
		float p = Math.Min(t / Arg("time", 1f), 1f), s = 1.70158f;
		float eased = (EaseType)args["easeType"] == EaseType.easeInBack ? p * p * ((s + 1f) * p - s) : (p - 1f) * (p - 1f) * ((s + 1f) * (p - 1f) + s) + 1f;
		Vector3 to = new Vector3(Arg("x", from.x), Arg("y", from.y), Arg("z", from.z));
		transform.position = from + (to - from) * eased;
		if (p < 1f)
			return;
		if ((LoopType)args["loopType"] == LoopType.loop) {
			// A loop starts again from its start.
			elapsed -= Arg("time", 1f);
			transform.position = from;
		} else {
			Destroy(this);
		}
	}
}
