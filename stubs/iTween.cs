// Stand-in for the iTween tweening library, written from the game's calls: Hash, MoveTo, MoveBy,
// RotateBy and ColorTo. Each tween is a component on its object, so it runs frame by frame on
// scaled time, stops while time is stopped and ends with its object.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	string kind;
	Hashtable args;
	float elapsed;
	bool running, back;
	Vector3 from, to;
	List<SpriteRenderer> renderers = new List<SpriteRenderer>();
	List<Color> fromColors = new List<Color>();

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "moveto"); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, "moveby"); }
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, "rotateby"); }
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, args, "colorto"); }

	static void Launch(GameObject target, Hashtable args, string kind)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
	}

	float Number(string key, float absent) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : absent;

	void Update()
	{
		elapsed += Time.deltaTime;
		float delay = Number("delay", 0);
		if (elapsed < delay) return;
		if (!running) Begin();
		float p = Math.Min(1, (elapsed - delay) / Number("time", 1));
		float e = Ease(back ? 1 - p : p);
		if (kind == "colorto")
			for (int i = 0; i < renderers.Count; i++)
			{
				Color c = fromColors[i];
				renderers[i].color = c + (new Color(Number("r", c.r), Number("g", c.g), Number("b", c.b), Number("a", c.a)) - c) * e;
			}
		else if (kind == "rotateby") transform.eulerAngles = from + (to - from) * e;
		else transform.position = from + (to - from) * e;
		if (p < 1) return;
		if ("pingpong".Equals(args["looptype"] as string, StringComparison.OrdinalIgnoreCase))
		{
			back = !back;
			elapsed = delay;
			return;
		}
		Callback("oncomplete");
		Destroy(this);
	}

	void Begin()
	{
		running = true;
		Vector3 amount = new Vector3(Number("x", 0), Number("y", 0), Number("z", 0));
		from = kind == "rotateby" ? transform.eulerAngles : transform.position;
		if (kind == "moveto") to = new Vector3(Number("x", from.x), Number("y", from.y), Number("z", from.z));
		else if (kind == "moveby") to = from + amount;
		else if (kind == "rotateby") to = from + amount * 360;
		else Collect(transform);
		Callback("onstart");
	}

	void Collect(Transform t)
	{
		SpriteRenderer r = t.GetComponent<SpriteRenderer>();
		if (r != null)
		{
			renderers.Add(r);
			fromColors.Add(r.color);
		}
		foreach (Transform child in t) Collect(child);
	}

	void Callback(string key)
	{
		// Only the method name and its optional target are read, and SendMessage is called with no
		// argument; iTween also passes an oncompleteparams-style value, which this stub never
		// sends.
		string method = args[key] as string;
		if (string.IsNullOrEmpty(method)) return;
		GameObject target = args[key + "target"] as GameObject ?? gameObject;
		target.SendMessage(method);
	}

	float Ease(float t)
	{
		switch ((args["easetype"] as string ?? "").ToLowerInvariant())
		{
			case "easeinoutquad":
				return t < 0.5f ? 2 * t * t : 1 - (2 - 2 * t) * (2 - 2 * t) / 2;
			case "easeinoutexpo":
				if (t <= 0 || t >= 1) return t;
				return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : (2 - (float)Math.Pow(2, 10 - 20 * t)) / 2;
			case "easeinoutback":
				float s = 1.70158f * 1.525f, u = 2 * t;
				return t < 0.5f ? u * u * ((s + 1) * u - s) / 2 : ((u - 2) * (u - 2) * ((s + 1) * (u - 2) + s) + 2) / 2;
			// Any other or missing easetype moves linearly in this stub, whereas iTween's own
			// default ease is easeOutExpo.
			default:
				return t;
		}
	}
}
