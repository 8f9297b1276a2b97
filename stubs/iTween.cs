// Working replacement for iTween: MoveTo, ScaleBy and RotateBy (amounts in turns) with position,
// x/y/z, speed or time, delay, easeType and oncomplete, sent to the object when the tween ends.
// A tween is a component on its object; destroying it stops the tween.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Hashtable args;
	string kind;
	Vector3 from, to;
	float duration = -1, elapsed;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) => Launch(target, "move", args);
	public static void ScaleBy(GameObject target, Hashtable args) => Launch(target, "scale", args);
	public static void RotateBy(GameObject target, Hashtable args) => Launch(target, "rotate", args);

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		var tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
	}

	float Arg(string key, float fallback) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;

	/// <summary>Takes the start values when the delay ends; speed gives the time from the distance.</summary>
	void Begin()
	{
		if (kind == "move")
		{
			from = transform.position;
			to = args.ContainsKey("position") ? (Vector3)args["position"] : from;
			to = new Vector3(Arg("x", to.x), Arg("y", to.y), Arg("z", to.z));
		}
		else if (kind == "scale")
		{
			from = transform.localScale;
			to = new Vector3(from.x * Arg("x", 1), from.y * Arg("y", 1), from.z * Arg("z", 1));
		}
		else
		{
			from = transform.localEulerAngles;
			to = from + new Vector3(Arg("x", 0), Arg("y", 0), Arg("z", 0)) * 360;
		}
		duration = args.ContainsKey("speed") ? (to - from).magnitude / Arg("speed", 1) : Arg("time", 1);
	}

	void Apply(float t)
	{
		Vector3 v = from + (to - from) * Ease(args["easeType"] as string, t);
		if (kind == "move") transform.position = v;
		else if (kind == "scale") transform.localScale = v;
		else transform.localRotation = Quaternion.Euler(v);
	}

	static float Ease(string type, float t)
	{
		switch (type)
		{
			case "linear": return t;
			case "easeInCubic": return t * t * t;
			case "easeOutCubic": return 1 - (float)Math.Pow(1 - t, 3);
			case "easeInOutCubic": return t < 0.5f ? 4 * t * t * t : 1 - (float)Math.Pow(-2 * t + 2, 3) / 2;
			case "easeInOutSine": return -((float)Math.Cos(Math.PI * t) - 1) / 2;
			default: return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
		}
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float delay = Arg("delay", 0);
		if (elapsed < delay) return;
		if (duration < 0) Begin();
		float t = duration <= 0 ? 1 : Math.Min(1, (elapsed - delay) / duration);
		Apply(t);
		if (t < 1) return;
		Destroy(this);
		if (args["oncomplete"] is string message) gameObject.SendMessage(message, SendMessageOptions.DontRequireReceiver);
	}
}
