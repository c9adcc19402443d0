// Stand-in for the LeanTween plug-in: only the tweens, options and easings the game calls, written
// from what the callers need. Not the makers' code.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
	notUsed, linear, easeOutQuad, easeInOutQuad, easeOutCubic, easeOutQuart, easeInOutQuart,
	easeOutQuint, easeInOutQuint, easeInOutSine, easeOutBack, clamp, pingPong
}

/// <summary>One running tween; every setter returns it so calls chain.</summary>
public class LTDescr
{
	internal enum Kind { MoveX, MoveY, MoveBezier, MoveSpline, Scale, ScaleY, RotateLocal, Value, Call }

	internal Kind kind;
	internal GameObject go;                  // null reference for delayedCall
	internal bool owned;                     // has a GameObject
	internal Vector3 from, to;               // scalar tweens use .x
	internal Vector3[] path;
	internal float time, elapsed, delay;
	internal LeanTweenType ease = LeanTweenType.linear;
	internal bool pingPong, countSet, dead;
	internal int loops = 1;                  // runs left including the current one; -1 forever
	internal int dir = 1;                    // ping-pong leg: 1 towards `to`, -1 back to `from`
	internal bool recapture;                 // read the start value again when the delay ends
	internal Action<float> onValue, onUpdateFloat;
	internal Action<Vector3> onUpdateVector;
	internal Action onComplete;

	public LTDescr setEase(LeanTweenType type) { ease = type; return this; }
	public LTDescr setOnComplete(Action action) { onComplete = action; return this; }
	public LTDescr setOnUpdate(Action<float> action) { onUpdateFloat = action; return this; }
	public LTDescr setOnUpdate(Action<Vector3> action) { onUpdateVector = action; return this; }

	public LTDescr setLoopPingPong()
	{
		pingPong = true;
		if (!countSet) loops = -1;
		return this;
	}

	/// <summary>clamp restarts each run from the start, pingPong goes back and forth; forever unless a count is set.</summary>
	public LTDescr setLoopType(LeanTweenType type)
	{
		if (type == LeanTweenType.pingPong) pingPong = true;
		if ((type == LeanTweenType.clamp || type == LeanTweenType.pingPong) && !countSet) loops = -1;
		return this;
	}

	/// <summary>Number of runs (for ping-pong, of legs); zero or less loops forever.</summary>
	public LTDescr setLoopCount(int count)
	{
		countSet = true;
		loops = count > 0 ? count : -1;
		return this;
	}

	public LTDescr setDelay(float seconds)
	{
		delay = seconds;
		if (seconds > 0) recapture = true;
		return this;
	}

	// Reads the start value from the object (move, scale and rotate tweens).
	internal void Begin()
	{
		if (!owned || go == null) return;
		Transform t = go.transform;
		switch (kind)
		{
			case Kind.MoveX: from.x = t.localPosition.x; break;
			case Kind.MoveY: from.x = t.localPosition.y; break;
			case Kind.Scale: from = t.localScale; break;
			case Kind.ScaleY: from.x = t.localScale.y; break;
			case Kind.RotateLocal: from = t.localEulerAngles; break;
		}
	}

	static float Lerp(float a, float b, float e) { return e == 1 ? b : (e == 0 ? a : a + (b - a) * e); }
	static Vector3 Lerp(Vector3 a, Vector3 b, float e) { return e == 1 ? b : (e == 0 ? a : a + (b - a) * e); }

	// Sets the object to the tween's state at linear progress `ratio` and returns the onUpdate float.
	internal float Apply(float ratio)
	{
		float e = LeanTween.Ease(ease, ratio);
		float value = Lerp(from.x, to.x, e);
		if (kind == Kind.Call) return ratio;
		if (kind == Kind.Value) { if (onValue != null) onValue(value); return value; }
		Transform t = go.transform;
		Vector3 v;
		switch (kind)
		{
			case Kind.MoveX: v = t.localPosition; v.x = value; t.localPosition = v; return value;
			case Kind.MoveY: v = t.localPosition; v.y = value; t.localPosition = v; return value;
			case Kind.ScaleY: v = t.localScale; v.y = value; t.localScale = v; return value;
			case Kind.Scale: t.localScale = Lerp(from, to, e); return e;
			case Kind.RotateLocal: t.localEulerAngles = Lerp(from, to, e); return e;
			case Kind.MoveBezier: t.localPosition = Bezier(e); return e;
			default: t.localPosition = Spline(e); return e;
		}
	}

	// 4n points: n cubic segments (start, control, control, end), each an equal share of the tween.
	Vector3 Bezier(float e)
	{
		int n = path.Length / 4;
		if (e == 1) return path[path.Length - 1];
		if (e == 0) return path[0];
		float u = e * n;
		int seg = Math.Min(Math.Max((int)Math.Floor(u), 0), n - 1);
		float s = u - seg, m = 1 - s;
		Vector3 a = path[seg * 4], b = path[seg * 4 + 1], c = path[seg * 4 + 2], d = path[seg * 4 + 3];
		return a * (m * m * m) + b * (3 * m * m * s) + c * (3 * m * s * s) + d * (s * s * s);
	}

	// Catmull-Rom through every point, the ends repeated as their own outer neighbours.
	Vector3 Spline(float e)
	{
		int last = path.Length - 1;
		if (last <= 0) return path[0];
		if (e == 1) return path[last];
		if (e == 0) return path[0];
		float u = e * last;
		int seg = Math.Min(Math.Max((int)Math.Floor(u), 0), last - 1);
		float s = u - seg, s2 = s * s, s3 = s2 * s;
		Vector3 p0 = path[Math.Max(seg - 1, 0)], p1 = path[seg], p2 = path[seg + 1], p3 = path[Math.Min(seg + 2, last)];
		return 0.5f * (2 * p1 + (p2 - p0) * s + (2 * p0 - 5 * p1 + 4 * p2 - p3) * s2 + (3 * p1 - p0 - 3 * p2 + p3) * s3);
	}
}

public static class LeanTween
{
	const float Eps = 1e-5f;
	static readonly List<LTDescr> tweens = new List<LTDescr>();

	static LeanTween() { UnityEngine.Engine.OnFrame += Update; }

	static LTDescr Add(LTDescr d)
	{
		d.owned = !ReferenceEquals(d.go, null);
		if (!d.owned && d.kind != LTDescr.Kind.Call && d.kind != LTDescr.Kind.Value)
			throw new ArgumentNullException("go", "LeanTween needs a GameObject to move, scale or rotate");
		d.Begin();
		tweens.Add(d);
		return d;
	}

	static LTDescr Make(GameObject go, LTDescr.Kind kind, Vector3 to, float time)
	{
		return Add(new LTDescr { go = go, kind = kind, to = to, time = time });
	}

	public static LTDescr moveLocalX(GameObject go, float to, float time) { return Make(go, LTDescr.Kind.MoveX, new Vector3(to, 0, 0), time); }
	public static LTDescr moveLocalY(GameObject go, float to, float time) { return Make(go, LTDescr.Kind.MoveY, new Vector3(to, 0, 0), time); }
	public static LTDescr scale(GameObject go, Vector3 to, float time) { return Make(go, LTDescr.Kind.Scale, to, time); }
	public static LTDescr scaleY(GameObject go, float to, float time) { return Make(go, LTDescr.Kind.ScaleY, new Vector3(to, 0, 0), time); }
	public static LTDescr rotateLocal(GameObject go, Vector3 to, float time) { return Make(go, LTDescr.Kind.RotateLocal, to, time); }

	/// <summary>Moves localPosition along cubic Bezier segments given as 4n points (start, control, control, end).</summary>
	public static LTDescr moveLocal(GameObject go, Vector3[] path, float time)
	{
		if (path == null || path.Length < 4 || path.Length % 4 != 0)
			throw new ArgumentException("LeanTween.moveLocal needs a path of 4n points");
		return Add(new LTDescr { go = go, kind = LTDescr.Kind.MoveBezier, path = (Vector3[])path.Clone(), time = time });
	}

	/// <summary>Moves localPosition along a smooth curve through every point, first to last.</summary>
	public static LTDescr moveSplineLocal(GameObject go, Vector3[] points, float time)
	{
		if (points == null || points.Length == 0) throw new ArgumentException("LeanTween.moveSplineLocal needs points");
		return Add(new LTDescr { go = go, kind = LTDescr.Kind.MoveSpline, path = (Vector3[])points.Clone(), time = time });
	}

	public static LTDescr value(GameObject go, Action<float> callback, float from, float to, float time)
	{
		return Add(new LTDescr { go = go, kind = LTDescr.Kind.Value, onValue = callback, from = new Vector3(from, 0, 0), to = new Vector3(to, 0, 0), time = time });
	}

	/// <summary>Calls the action once after `time` seconds of game time; tied to no object.</summary>
	public static LTDescr delayedCall(float time, Action callback)
	{
		return Add(new LTDescr { kind = LTDescr.Kind.Call, onComplete = callback, time = time });
	}

	/// <summary>Drops the object's tweens without completing them.</summary>
	public static void cancel(GameObject go)
	{
		if (ReferenceEquals(go, null)) return;
		foreach (LTDescr d in tweens) if (ReferenceEquals(d.go, go)) d.dead = true;
		tweens.RemoveAll(d => d.dead);
	}

	public static bool isTweening(GameObject go)
	{
		if (go == null) return false;
		foreach (LTDescr d in tweens) if (!d.dead && ReferenceEquals(d.go, go)) return true;
		return false;
	}

	static void Update()
	{
		foreach (LTDescr d in tweens.ToArray())
		{
			if (d.dead) continue;
			if (d.owned && d.go == null) { Drop(d); continue; }
			if (d.owned && !d.go.activeInHierarchy) continue;
			try { Step(d, Time.deltaTime); }
			catch (Exception e) { Debug.LogException(e); }
		}
	}

	static void Drop(LTDescr d)
	{
		d.dead = true;
		tweens.Remove(d);
	}

	static void Step(LTDescr d, float dt)
	{
		if (d.delay > 0)
		{
			d.delay -= dt;
			if (d.delay > Eps) return;
			dt = Math.Max(0, -d.delay);
			d.delay = 0;
			if (d.recapture) { d.recapture = false; d.Begin(); }
		}
		d.elapsed += dt;
		if (d.time > 0 && d.elapsed + Eps < d.time)
		{
			float r = d.elapsed / d.time;
			Report(d, d.Apply(d.dir > 0 ? r : 1 - r));
			return;
		}
		// End of a run: show its end value exactly, then loop or finish.
		float end = d.Apply(d.dir > 0 ? 1 : 0);
		if (d.loops == 1 || d.loops == 0 || d.time <= 0)
		{
			Drop(d);
			Report(d, end);
			if (d.onComplete != null) d.onComplete();
			return;
		}
		if (d.loops > 0) d.loops--;
		d.elapsed = Math.Max(0, d.elapsed - d.time);
		if (d.pingPong) d.dir = -d.dir;
		Report(d, end);
	}

	static void Report(LTDescr d, float value)
	{
		if (d.onUpdateFloat != null) d.onUpdateFloat(value);
		if (d.onUpdateVector != null) d.onUpdateVector(d.owned ? d.go.transform.localPosition : Vector3.zero);
	}

	/// <summary>Robert Penner's easing equations on t in [0,1]; types without a curve are linear.</summary>
	internal static float Ease(LeanTweenType type, float t)
	{
		if (t <= 0) return 0;
		if (t >= 1) return 1;
		float u = t - 1;
		switch (type)
		{
			case LeanTweenType.easeOutQuad: return -t * (t - 2);
			case LeanTweenType.easeInOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * u * u;
			case LeanTweenType.easeOutCubic: return u * u * u + 1;
			case LeanTweenType.easeOutQuart: return 1 - u * u * u * u;
			case LeanTweenType.easeInOutQuart: return t < 0.5f ? 8 * t * t * t * t : 1 - 8 * u * u * u * u;
			case LeanTweenType.easeOutQuint: return u * u * u * u * u + 1;
			case LeanTweenType.easeInOutQuint: return t < 0.5f ? 16 * t * t * t * t * t : 1 + 16 * u * u * u * u * u;
			case LeanTweenType.easeInOutSine: return (float)(-0.5 * (Math.Cos(Math.PI * t) - 1));
			case LeanTweenType.easeOutBack:
				const float s = 1.70158f;
				return u * u * ((s + 1) * u + s) + 1;
			default: return t;
		}
	}
}
