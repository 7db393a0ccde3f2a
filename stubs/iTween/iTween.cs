// Small working replacement of the iTween tweening library, written from this game's calls:
// a tween is a component on the moved object that its Update advances by Time.deltaTime.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum LoopType { none, loop, pingPong }
	public enum EaseType { linear, easeOutCirc }

	string type;
	Hashtable args;
	float time = 1f, delay, elapsed;
	bool running, local;
	Vector3 from, to;
	Quaternion fromRotation, toRotation;

	public static Hashtable Hash (params object[] args) {
		Hashtable hash = new Hashtable();
		for(int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo (GameObject target, Vector3 position, float time) {
		MoveTo(target, Hash("position", position, "time", time));
	}
	public static void MoveTo (GameObject target, Hashtable args) {
		Launch(target, "move", args);
	}
	public static void RotateTo (GameObject target, Vector3 rotation, float time) {
		RotateTo(target, Hash("rotation", rotation, "time", time));
	}
	public static void RotateTo (GameObject target, Hashtable args) {
		Launch(target, "rotate", args);
	}
	public static void ScaleTo (GameObject target, Hashtable args) {
		Launch(target, "scale", args);
	}
	public static void ShakePosition (GameObject target, Hashtable args) {
		Launch(target, "shake", args);
	}

	public static void Stop (GameObject target) {
		foreach(iTween tween in target.GetComponents<iTween>())
			tween.Halt();
	}

	// A new tween ends the one of the same kind already running on the object.
	static void Launch (GameObject target, string type, Hashtable args) {
		foreach(iTween old in target.GetComponents<iTween>())
			if(old.type == type)
				old.Halt();
		iTween tween = (iTween)target.AddComponent(typeof(iTween));
		tween.type = type;
		tween.args = args;
		if(args.Contains("time"))
			tween.time = Convert.ToSingle(args["time"]);
		if(args.Contains("delay"))
			tween.delay = Convert.ToSingle(args["delay"]);
		tween.local = args.Contains("islocal") && (bool)args["islocal"];
	}

	void Halt () {
		enabled = false;
		Destroy(this);
	}

	// The start values are read once the delay is over.
	void Begin () {
		running = true;
		switch(type) {
		case "move":
			from = local ? transform.localPosition : transform.position;
			Transform goal = args["position"] as Transform;
			to = goal != null ? goal.position : (Vector3)args["position"];
			break;
		case "rotate":
			// This stub ignores islocal for rotations and always sets the world rotation, while
			// iTween's RotateTo turns the local rotation when islocal is true.
			fromRotation = transform.rotation;
			toRotation = Quaternion.Euler((Vector3)args["rotation"]);
			break;
		case "scale":
			from = transform.localScale;
			to = (Vector3)args["scale"];
			break;
		case "shake":
			from = transform.position;
			to = (Vector3)args["amount"];
			break;
		}
	}

	void Update () {
		elapsed += Time.deltaTime;
		if(elapsed < delay)
			return;
		if(!running)
			Begin();
		float t = time > 0f ? Mathf.Clamp01((elapsed - delay) / time) : 1f;
		Apply(t);
		if(t < 1f)
			return;
		LoopType loop = args.Contains("looptype") ? (LoopType)args["looptype"] : LoopType.none;
		if(loop == LoopType.none) {
			Halt();
			if(args.Contains("oncomplete")) {
				GameObject target = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
				target.SendMessage((string)args["oncomplete"]);
			}
			return;
		}
		elapsed = delay;
		if(loop == LoopType.pingPong) {
			Vector3 v = from;
			from = to;
			to = v;
			Quaternion q = fromRotation;
			fromRotation = toRotation;
			toRotation = q;
		}
	}

	void Apply (float t) {
		// With no easetype this stub eases linearly, while iTween's default ease is easeOutExpo.
		float e = args.Contains("easetype") && (EaseType)args["easetype"] == EaseType.easeOutCirc ? Mathf.Sqrt(1f - (t - 1f) * (t - 1f)) : t;
		switch(type) {
		case "move":
			if(local)
				transform.localPosition = from + (to - from) * e;
			else
				transform.position = from + (to - from) * e;
			break;
		case "rotate":
			transform.rotation = Quaternion.Lerp(fromRotation, toRotation, e);
			break;
		case "scale":
			transform.localScale = from + (to - from) * e;
			break;
		case "shake":
			// Within the amount, dying away to the start at the end.
			float f = 1f - t;
			transform.position = from + new Vector3(UnityEngine.Random.Range(-1f, 1f) * to.x * f, UnityEngine.Random.Range(-1f, 1f) * to.y * f, UnityEngine.Random.Range(-1f, 1f) * to.z * f);
			break;
		}
	}
}
