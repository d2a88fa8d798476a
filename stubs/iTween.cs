// Stand-in for the iTween library, written from its callers in src/ (not the library itself): each
// MoveTo, ScaleTo or ScaleFrom is one iTween component on the target, run over game time in Update.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum LoopType { none, loop, pingPong }

	public enum EaseType
	{
		easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
		easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint,
		easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
		easeInCirc, easeOutCirc, easeInOutCirc, linear, spring,
		easeInBounce, easeOutBounce, easeInOutBounce, easeInBack, easeOutBack, easeInOutBack,
		easeInElastic, easeOutElastic, easeInOutElastic, punch
	}

	// Every tween launched and not yet stopped, on any object, for StopByName.
	static readonly List<iTween> tweens = new List<iTween>();

	Hashtable args;
	string kind, tweenName;
	bool local, running, stopped, reverse;
	float time, delay, clock;
	EaseType ease;
	LoopType loop;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable(args.Length / 2);
		if (args.Length % 2 != 0) Debug.LogError("Tween Error: Hash requires an even number of arguments!");
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, "move");

	public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, args, "scale");

	// Jumps to the given scale now and tweens back to the scale the object had before the call.
	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		Hashtable clean = Clean(args);
		Vector3 before = target.transform.localScale, now = before;
		for (int i = 0; i < 3; i++) if (clean["xyz"[i].ToString()] != null) now[i] = Convert.ToSingle(clean["xyz"[i].ToString()]);
		target.transform.localScale = now;
		clean["scale"] = before;
		Launch(target, clean, "scale");
	}

	public static void Stop(GameObject target)
	{
		foreach (var t in target.GetComponents<iTween>()) t.Dispose();
	}

	public static void StopByName(string name)
	{
		foreach (var t in tweens.ToArray()) if (t && t.tweenName == name) t.Dispose();
	}

	// As iTween does: keys in lower case, whole and double numbers as floats.
	static Hashtable Clean(Hashtable args)
	{
		var clean = new Hashtable();
		foreach (DictionaryEntry e in args)
			clean[e.Key.ToString().ToLowerInvariant()] = e.Value is int || e.Value is long || e.Value is double ? Convert.ToSingle(e.Value) : e.Value;
		return clean;
	}

	static void Launch(GameObject target, Hashtable args, string kind)
	{
		Hashtable clean = Clean(args);
		tweens.RemoveAll(t => !t);
		var tween = (iTween)target.AddComponent(typeof(iTween));
		tween.args = clean;
		tween.kind = kind;
		tween.tweenName = clean["name"] as string;
		tween.local = clean["islocal"] != null && Convert.ToBoolean(clean["islocal"]);
		tween.time = clean["time"] != null ? Convert.ToSingle(clean["time"]) : 1f;
		tween.delay = clean["delay"] != null ? Convert.ToSingle(clean["delay"]) : 0f;
		tween.ease = Parse(clean["easetype"], EaseType.easeOutExpo);
		tween.loop = Parse(clean["looptype"], LoopType.none);
		tweens.Add(tween);
	}

	static T Parse<T>(object value, T fallback) where T : struct
	{
		if (value is T e) return e;
		if (value is string s && Enum.TryParse(s, true, out T named)) return named;
		return fallback;
	}

	void Update()
	{
		if (stopped) return;
		clock += Time.deltaTime;
		if (!running)
		{
			if (clock < delay - 1e-4f) return;
			clock = Math.Max(0f, clock - delay);
			Begin();
			if (stopped) return;
		}
		if (time <= 0f || clock >= time - 1e-4f)
		{
			if (loop == LoopType.none)
			{
				Set(to);
				Dispose();
				return;
			}
			clock = time > 0f ? Math.Max(0f, clock - time) : 0f;
			if (loop == LoopType.pingPong) reverse = !reverse;
		}
		float p = time > 0f ? clock / time : 0f;
		float e = Ease(reverse ? 1f - p : p);
		Set(from + (to - from) * e);
	}

	// Reads the start values now that the delay is over; a running tween of the same kind on the
	// object gives way, unless it has the same arguments, in which case this one does.
	void Begin()
	{
		foreach (var other in gameObject.GetComponents<iTween>())
		{
			if (other == this || !other.running || other.stopped || other.kind != kind) continue;
			if (Same(other.args, args))
			{
				Dispose();
				return;
			}
			other.Dispose();
		}
		running = true;
		from = Get();
		to = from;
		if (args[kind == "scale" ? "scale" : "position"] is Vector3 whole) to = whole;
		else for (int i = 0; i < 3; i++) if (args["xyz"[i].ToString()] != null) to[i] = Convert.ToSingle(args["xyz"[i].ToString()]);
	}

	static bool Same(Hashtable a, Hashtable b)
	{
		if (a.Count != b.Count) return false;
		foreach (DictionaryEntry e in a) if (!b.ContainsKey(e.Key) || !Equals(e.Value, b[e.Key])) return false;
		return true;
	}

	Vector3 Get() => kind == "scale" ? transform.localScale : local ? transform.localPosition : transform.position;

	void Set(Vector3 v)
	{
		if (kind == "scale") transform.localScale = v;
		else if (local) transform.localPosition = v;
		else transform.position = v;
	}

	void Dispose()
	{
		stopped = true;
		tweens.Remove(this);
		Destroy(this);
	}

	// Fraction of the way at time fraction t. Curves not written out here fall back to a power curve
	// of their family (quad for circ, bounce and elastic), and punch to linear.
	float Ease(float t)
	{
		switch (ease)
		{
			case EaseType.linear: return t;
			case EaseType.easeInExpo: return (float)Math.Pow(2, 10 * (t - 1));
			case EaseType.easeOutExpo: return 1f - (float)Math.Pow(2, -10 * t);
			case EaseType.easeInBack: return t * t * (2.70158f * t - 1.70158f);
			case EaseType.easeOutBack: t -= 1f; return t * t * (2.70158f * t + 1.70158f) + 1f;
			case EaseType.easeInSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
			case EaseType.easeOutSine: return (float)Math.Sin(t * Math.PI / 2);
			case EaseType.easeInOutSine: return (1f - (float)Math.Cos(t * Math.PI)) / 2f;
			case EaseType.spring: return ((float)Math.Sin(t * Math.PI * (0.2f + 2.5f * t * t * t)) * (float)Math.Pow(1f - t, 2.2f) + t) * (1f + 1.2f * (1f - t));
		}
		string n = ease.ToString();
		float k = n.EndsWith("Cubic") ? 3 : n.EndsWith("Quart") ? 4 : n.EndsWith("Quint") ? 5 : 2;
		if (n.StartsWith("easeInOut")) return t < 0.5f ? (float)Math.Pow(2 * t, k) / 2f : 1f - (float)Math.Pow(2 - 2 * t, k) / 2f;
		if (n.StartsWith("easeIn")) return (float)Math.Pow(t, k);
		if (n.StartsWith("easeOut")) return 1f - (float)Math.Pow(1 - t, k);
		return t;
	}
}
