// Stand-in for the iTween animation library: a tween is a component on the tweened object, moved
// on in its Update by the scaled frame time, so a pause stops it. Every ease is linear.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }

	public enum LoopType { none, loop, pingPong }

	enum Kind { Move, Rotate, Shake }

	Kind kind;
	Hashtable args;
	Vector3 amount;
	Vector3 origin;
	Vector3? end;
	float time, delay, elapsed, done;
	string loopType;

	/// <summary>Keys are matched whatever their case.</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, Kind.Move, args, Amount(args, 1)); }

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		Launch(target, Kind.Move, Hash("time", time), position - target.transform.position).end = position;
	}

	/// <summary>Amounts in whole turns.</summary>
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, args, Amount(args, 360)); }

	/// <summary>Turns the shorter way to the angle in degrees.</summary>
	public static void RotateTo(GameObject target, Hashtable args)
	{
		float turn = ((Amount(args, 1).z - target.transform.rotation.eulerAngles.z) % 360 + 540) % 360 - 180;
		Launch(target, Kind.Rotate, args, new Vector3(0, 0, turn)).end = Amount(args, 1);
	}

	/// <summary>Random offsets within x and y for the time, then back where it was.</summary>
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, Kind.Shake, args, Amount(args, 1)); }

	public static void Stop(GameObject target) { target.components.RemoveAll(c => c is iTween); }

	static Vector3 Amount(Hashtable args, float unit) => new Vector3(Number(args, "x", 0), Number(args, "y", 0), Number(args, "z", 0)) * unit;

	static float Number(Hashtable args, string key, float absent) => args[key] == null ? absent : Convert.ToSingle(args[key]);

	static iTween Launch(GameObject target, Kind kind, Hashtable args, Vector3 amount)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
		tween.amount = amount;
		tween.origin = target.transform.position;
		tween.time = Number(tween.args, "time", Number(tween.args, "duration", 1));
		tween.delay = Number(tween.args, "delay", 0);
		tween.loopType = Convert.ToString(tween.args["looptype"] ?? "none");
		return tween;
	}

	/// <summary>Adds this frame's share of the amount, so other movement of the object adds up with it.</summary>
	void Update()
	{
		float step = Math.Min(Time.deltaTime, delay);
		delay -= step;
		elapsed += Time.deltaTime - step;
		if (elapsed > time - 1e-4f) elapsed = time;
		float share = elapsed / time - done;
		done += share;
		if (kind == Kind.Move) transform.position += amount * share;
		else if (kind == Kind.Rotate) transform.Rotate(amount * share);
		else transform.position = origin + new Vector3(UnityEngine.Random.Range(-amount.x, amount.x), UnityEngine.Random.Range(-amount.y, amount.y));
		if (elapsed < time) return;

		if (kind == Kind.Shake) transform.position = origin;
		else if (end != null && kind == Kind.Move) transform.position = end.Value;
		else if (end != null) transform.rotation = new Quaternion { eulerAngles = end.Value };
		elapsed = done = 0;
		if (loopType == "pingPong") amount = amount * -1;
		else if (loopType != "loop") gameObject.components.Remove(this);
		if (args["oncomplete"] != null) ((GameObject)args["oncompletetarget"] ?? gameObject).SendMessage((string)args["oncomplete"]);
	}
}
