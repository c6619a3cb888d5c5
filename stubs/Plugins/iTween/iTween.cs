// Stand-in for iTween: ValueTo and MoveFrom run as a component that tweens linearly, then removes itself.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { easeInOutCubic }

	Hashtable args;
	bool move;
	Vector3 from, to;
	float t;

	public static Hashtable Hash(params object[] args) {
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i].ToString().ToLower()] = args[i + 1];
		return h;
	}

	public static void ValueTo(GameObject target, Hashtable args) {
		target.AddComponent<iTween>().args = args;
	}

	public static void MoveFrom(GameObject target, Hashtable args) {
		iTween it = target.AddComponent<iTween>();
		it.args = args;
		it.move = true;
		it.from = it.to = target.transform.position;
		// Reads only x, y and z; iTween also accepts "position", which is ignored here.
		if (args.Contains("x")) it.from.x = it.Get("x", 0);
		if (args.Contains("y")) it.from.y = it.Get("y", 0);
		if (args.Contains("z")) it.from.z = it.Get("z", 0);
		target.transform.position = it.from;
	}

	float Get(string key, float def) { return args.Contains(key) ? Convert.ToSingle(args[key]) : def; }

	void Update() {
		t += true.Equals(args["ignoretimescale"]) ? Time.unscaledDeltaTime : Time.deltaTime;
		float delay = Get("delay", 0);
		if (t < delay) return;
		// Any "easetype" is ignored here, whereas iTween shapes the curve by it.
		float p = Mathf.Clamp01((t - delay) / Get("time", 1));
		if (move) {
			transform.position = p < 1 ? Vector3.Lerp(from, to, p) : to;
		} else {
			GameObject target = (GameObject)args["onupdatetarget"] ?? gameObject;
			target.SendMessage((string)args["onupdate"], p < 1 ? Mathf.Lerp(Get("from", 0), Get("to", 0), p) : Get("to", 0));
		}
		if (p >= 1) Destroy(this);
	}
}
