// Small working replacement for the LeanTween tween library: moves, scales, fades, value tweens and delayed calls on scaled time.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum LeanTweenType
{
	notUsed, linear, easeInQuad, easeOutQuad, easeInOutQuad, easeInSine, easeOutSine, easeInOutSine, easeInBounce, easeOutBounce, easeOutBack
}

public class LTDescr
{
	internal enum Kind { Move, MoveLocal, Scale, Alpha, ValueFloat, ValueVector, ValueColor, Call }

	internal Kind kind;
	internal GameObject target;
	internal float time, delay, passed;
	internal bool started;
	internal Vector3 from, to;
	internal Color fromColor, toColor;
	internal LeanTweenType ease = LeanTweenType.linear;
	internal Action onComplete;
	internal Action<float> onUpdateFloat;
	internal Action<Vector3> onUpdateVector;
	internal Action<Color> onUpdateColor;

	public LTDescr setDelay (float delay) { this.delay = delay; return this; }
	public LTDescr setEase (LeanTweenType easeType) { ease = easeType; return this; }
	public LTDescr setOnComplete (Action onComplete) { this.onComplete = onComplete; return this; }
	public LTDescr setOnUpdate (Action<float> onUpdate) { onUpdateFloat = onUpdate; return this; }
	public LTDescr setOnUpdate (Action<Vector3> onUpdate) { onUpdateVector = onUpdate; return this; }
	public LTDescr setOnUpdate (Action<Color> onUpdate) { onUpdateColor = onUpdate; return this; }

	// Returns true once the tween has ended.
	internal bool Tick (float dt)
	{
		passed += dt;
		if (passed < delay)
			return false;
		if (!started) {
			started = true;
			if (kind == Kind.Move) from = target.transform.position;
			if (kind == Kind.MoveLocal) from = target.transform.localPosition;
			if (kind == Kind.Scale) from = target.transform.localScale;
			if (kind == Kind.Alpha) from.x = Alpha ();
		}
		float t = time > 0f ? Mathf.Clamp01 ((passed - delay) / time) : 1f;
		float e = Ease (ease, t);
		Vector3 v = from + (to - from) * e;
		switch (kind) {
		case Kind.Move: target.transform.position = v; break;
		case Kind.MoveLocal: target.transform.localPosition = v; break;
		case Kind.Scale: target.transform.localScale = v; break;
		case Kind.Alpha: SetAlpha (v.x); break;
		case Kind.ValueFloat: onUpdateFloat?.Invoke (v.x); break;
		case Kind.ValueVector: onUpdateVector?.Invoke (v); break;
		case Kind.ValueColor:
			Color c = fromColor;
			c.r += (toColor.r - fromColor.r) * e;
			c.g += (toColor.g - fromColor.g) * e;
			c.b += (toColor.b - fromColor.b) * e;
			c.a += (toColor.a - fromColor.a) * e;
			onUpdateColor?.Invoke (c);
			break;
		}
		if (t < 1f)
			return false;
		onComplete?.Invoke ();
		return true;
	}

	float Alpha ()
	{
		Graphic g = target.GetComponent<Graphic> ();
		return g != null ? g.color.a : 1f;
	}

	void SetAlpha (float a)
	{
		foreach (Graphic g in target.GetComponentsInChildren<Graphic> ()) {
			Color c = g.color;
			c.a = a;
			g.color = c;
		}
	}

	static float Ease (LeanTweenType type, float t)
	{
		switch (type) {
		case LeanTweenType.easeInQuad: return t * t;
		case LeanTweenType.easeOutQuad: return t * (2f - t);
		case LeanTweenType.easeInOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
		case LeanTweenType.easeInSine: return 1f - Mathf.Cos (t * Mathf.PI / 2f);
		case LeanTweenType.easeOutSine: return Mathf.Sin (t * Mathf.PI / 2f);
		case LeanTweenType.easeInOutSine: return (1f - Mathf.Cos (t * Mathf.PI)) / 2f;
		case LeanTweenType.easeOutBounce: return Bounce (t);
		case LeanTweenType.easeInBounce: return 1f - Bounce (1f - t);
		case LeanTweenType.easeOutBack:
			float s = 1.70158f, u = t - 1f;
			return u * u * ((s + 1f) * u + s) + 1f;
		default: return t;
		}
	}

	static float Bounce (float t)
	{
		if (t < 1f / 2.75f) return 7.5625f * t * t;
		if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}
}

public static class LeanTween
{
	static List<LTDescr> tweens = new List<LTDescr> ();

	/// <summary>
	/// This stub ignores the argument and keeps tweens in a list that grows without limit. In
	/// LeanTween, init sizes a fixed pool of tween slots to maxSimultaneousTweens.
	/// </summary>
	public static void init (int maxSimultaneousTweens) { }

	static LTDescr Add (LTDescr d)
	{
		tweens.Add (d);
		return d;
	}

	static LTDescr Tween (LTDescr.Kind kind, GameObject target, Vector3 to, float time) => Add (new LTDescr { kind = kind, target = target, to = to, time = time });

	public static LTDescr move (GameObject gameObject, Vector3 to, float time) => Tween (LTDescr.Kind.Move, gameObject, to, time);
	public static LTDescr moveLocal (GameObject gameObject, Vector3 to, float time) => Tween (LTDescr.Kind.MoveLocal, gameObject, to, time);
	public static LTDescr scale (GameObject gameObject, Vector3 to, float time) => Tween (LTDescr.Kind.Scale, gameObject, to, time);
	public static LTDescr alpha (RectTransform rectTrans, float to, float time) => Tween (LTDescr.Kind.Alpha, rectTrans.gameObject, new Vector3 (to, 0f, 0f), time);

	public static LTDescr value (GameObject gameObject, float from, float to, float time) =>
		Add (new LTDescr { kind = LTDescr.Kind.ValueFloat, target = gameObject, from = new Vector3 (from, 0f, 0f), to = new Vector3 (to, 0f, 0f), time = time });
	public static LTDescr value (GameObject gameObject, Vector3 from, Vector3 to, float time) =>
		Add (new LTDescr { kind = LTDescr.Kind.ValueVector, target = gameObject, from = from, to = to, time = time });
	public static LTDescr value (GameObject gameObject, Color from, Color to, float time) =>
		Add (new LTDescr { kind = LTDescr.Kind.ValueColor, target = gameObject, fromColor = from, toColor = to, time = time });

	public static LTDescr delayedCall (float delayTime, Action callback) => Add (new LTDescr { kind = LTDescr.Kind.Call, time = delayTime, onComplete = callback });

	public static void cancel (GameObject gameObject) => tweens.RemoveAll (d => d.target != null && ReferenceEquals (d.target, gameObject));

	// Driven by the player loop once a frame, after the coroutines.
	internal static void update ()
	{
		foreach (LTDescr d in tweens.ToArray ()) {
			if (!tweens.Contains (d))
				continue;
			bool ended;
			if (d.target is object && d.target == null)
				ended = true;
			else {
				try {
					ended = d.Tick (Time.deltaTime);
				} catch (Exception e) {
					Engine.Report (e);
					ended = true;
				}
			}
			if (ended)
				tweens.Remove (d);
		}
	}

	internal static void Reset () => tweens.Clear ();
}
