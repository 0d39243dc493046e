// Stand-in for the iTween animation library (plain replacement written from its callers, not the real library).
// A tween is an iTween component on the tweened object, stepped every frame on the engine clock; every easing runs linear.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInQuad, easeOutSine, easeInOutQuart, easeInQuint, easeOutExpo }
	public enum LoopType { none, loop, pingPong }

	private enum Kind { Move, Scale, Rotate, Shake }

	private Kind kind;
	private Hashtable args;
	private Vector3 from, to;
	private Vector3[] path;
	private bool local, unscaled, started, done, back;
	private LoopType loop;
	private float duration, elapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween t = Launch(target, args, Kind.Move);
		t.to = Over(args, t.from);
		if (args["path"] is Vector3[])
		{
			Vector3[] p = (Vector3[])args["path"];
			bool fromHere = !(args["movetopath"] is bool) || (bool)args["movetopath"];
			t.path = new Vector3[p.Length + (fromHere ? 1 : 0)];
			if (fromHere)
				t.path[0] = t.from;
			p.CopyTo(t.path, fromHere ? 1 : 0);
		}
		t.Span(PathLength(t));
	}

	// Moves along the object's own axes, like Transform.Translate.
	public static void MoveBy(GameObject target, Hashtable args)
	{
		iTween t = Launch(target, args, Kind.Move);
		t.local = false;
		t.from = target.transform.position;
		t.to = t.from + target.transform.rotation * Amount(args, Vector3.zero);
		t.Span(Vector3.Distance(t.from, t.to));
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		iTween t = Launch(target, args, Kind.Scale);
		t.to = args["scale"] is Vector3 ? (Vector3)args["scale"] : Over(args, t.from);
		t.Span(Vector3.Distance(t.from, t.to));
	}

	// Jumps to the given scale and grows back to the current one.
	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		iTween t = Launch(target, args, Kind.Scale);
		t.to = t.from;
		t.from = args["scale"] is Vector3 ? (Vector3)args["scale"] : Over(args, t.to);
		target.transform.localScale = t.from;
		t.Span(Vector3.Distance(t.from, t.to));
	}

	public static void ScaleBy(GameObject target, Hashtable args)
	{
		iTween t = Launch(target, args, Kind.Scale);
		t.to = Vector3.Scale(t.from, Amount(args, Vector3.one));
		t.Span(Vector3.Distance(t.from, t.to));
	}

	// Turns the short way to the given angles.
	public static void RotateTo(GameObject target, Hashtable args)
	{
		iTween t = Launch(target, args, Kind.Rotate);
		Vector3 goal = Over(args, t.from);
		t.to = new Vector3(t.from.x + Mathf.DeltaAngle(t.from.x, goal.x), t.from.y + Mathf.DeltaAngle(t.from.y, goal.y), t.from.z + Mathf.DeltaAngle(t.from.z, goal.z));
		t.Span(Vector3.Distance(t.from, t.to));
	}

	// The amount is in whole turns.
	public static void RotateBy(GameObject target, Hashtable args)
	{
		iTween t = Launch(target, args, Kind.Rotate);
		t.to = t.from + Amount(args, Vector3.zero) * 360f;
		t.Span(Vector3.Distance(t.from, t.to));
	}

	// Shakes around the current position by up to the amount, fading out, and ends where it began.
	public static void ShakePosition(GameObject target, Hashtable args)
	{
		iTween t = Launch(target, args, Kind.Shake);
		t.to = Amount(args, Vector3.zero);
		t.Span(0f);
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>())
			t.Finish();
	}

	// A new tween replaces a running one of the same kind on the object.
	private static iTween Launch(GameObject target, Hashtable args, Kind kind)
	{
		foreach (iTween old in target.GetComponents<iTween>())
			if (old.kind == kind)
				old.Finish();
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.local = args["islocal"] is bool && (bool)args["islocal"];
		t.unscaled = args["ignoretimescale"] is bool && (bool)args["ignoretimescale"];
		object lt = args["looptype"];
		if (lt is LoopType)
			t.loop = (LoopType)lt;
		else if (lt is string)
			Enum.TryParse((string)lt, true, out t.loop);
		Transform tr = target.transform;
		t.from = kind == Kind.Scale ? tr.localScale : kind == Kind.Rotate ? tr.localEulerAngles : t.local ? tr.localPosition : tr.position;
		return t;
	}

	private static float Num(object o)
	{
		return Convert.ToSingle(o);
	}

	private static Vector3 Over(Hashtable args, Vector3 v)
	{
		if (args.Contains("x")) v.x = Num(args["x"]);
		if (args.Contains("y")) v.y = Num(args["y"]);
		if (args.Contains("z")) v.z = Num(args["z"]);
		return v;
	}

	private static Vector3 Amount(Hashtable args, Vector3 none)
	{
		return args["amount"] is Vector3 ? (Vector3)args["amount"] : Over(args, none);
	}

	private static float PathLength(iTween t)
	{
		if (t.path == null)
			return Vector3.Distance(t.from, t.to);
		float length = 0;
		for (int i = 1; i < t.path.Length; i++)
			length += Vector3.Distance(t.path[i - 1], t.path[i]);
		return length;
	}

	// "time" in seconds (1 if missing), or the distance at "speed" units a second.
	private void Span(float distance)
	{
		duration = args.Contains("speed") ? distance / Num(args["speed"]) : args.Contains("time") ? Num(args["time"]) : 1f;
	}

	private void Finish()
	{
		done = true;
		Destroy(this);
	}

	void Update()
	{
		if (done)
			return;
		if (!started)
		{
			started = true;
			Call("onstart");
		}
		elapsed += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
		float p = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1f;
		Apply(back ? 1f - p : p);
		if (p < 1f)
			return;
		if (loop == LoopType.none)
		{
			Finish();
			Call("oncomplete");
			return;
		}
		elapsed = 0;
		back = loop == LoopType.pingPong && !back;
	}

	private void Apply(float p)
	{
		Transform tr = transform;
		if (kind == Kind.Scale)
			tr.localScale = Vector3.Lerp(from, to, p);
		else if (kind == Kind.Rotate)
			tr.localEulerAngles = Vector3.Lerp(from, to, p);
		else
		{
			Vector3 v = kind == Kind.Shake ? (p < 1f ? from + Vector3.Scale(to, new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f))) * (1f - p) : from) : path != null ? OnPath(p) : Vector3.Lerp(from, to, p);
			if (local)
				tr.localPosition = v;
			else
				tr.position = v;
		}
	}

	private Vector3 OnPath(float p)
	{
		float d = p * PathLength(this);
		for (int i = 1; i < path.Length; i++)
		{
			float seg = Vector3.Distance(path[i - 1], path[i]);
			if (d <= seg)
				return Vector3.Lerp(path[i - 1], path[i], seg > 0 ? d / seg : 1f);
			d -= seg;
		}
		return path[path.Length - 1];
	}

	// Calls the named method on the target (this object unless given) with the params, or the given delegate.
	private void Call(string key)
	{
		object callback = args[key], param = args[key + "params"];
		if (callback is Action)
			((Action)callback)();
		else if (callback is Delegate)
			((Delegate)callback).DynamicInvoke(param);
		else if (callback is string)
		{
			GameObject target = args[key + "target"] as GameObject ?? gameObject;
			if (target != null)
				target.SendMessage((string)callback, param, SendMessageOptions.DontRequireReceiver);
		}
	}
}
