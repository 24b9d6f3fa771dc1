using System.Collections.Generic;
using UnityEngine;

// Scale effects for UI elements, built on LeanTween.
public class UIEffects {

	// The resting scale of each element that is beeping.
	static Dictionary<GameObject, Vector3> beepBase = new Dictionary<GameObject, Vector3> ();

	// Sets the scale to from at once, then tweens it to to after delay.
	public static void scaleElement (GameObject obj, Vector3 from, Vector3 to, float time, float delay) {
		obj.transform.localScale = from;
		LeanTween.value (obj, from, to, time).setDelay (delay).setOnUpdate ((Vector3 newVal) => {
			obj.transform.localScale = newVal;
		});
	}

	// One pulse after delay: from baseScale up to baseScale * factor and back.
	public static void scaleElementUp (GameObject obj, Vector3 baseScale, float factor, float time, float delay) {
		LeanTween.value (obj, 0f, 1f, time).setDelay (delay).setOnUpdate ((float newVal) => {
			obj.transform.localScale = baseScale * (1f + (factor - 1f) * Mathf.Sin (newVal * Mathf.PI));
		}).setOnComplete (() => {
			obj.transform.localScale = baseScale;
		});
	}

	// A dying wobble about baseScale, repeated for as long as loop is set. It replaces any
	// earlier tween on the element.
	public static void shakeElement2 (GameObject obj, Vector3 baseScale, float factor, float time, bool loop) {
		LeanTween.cancel (obj);
		shake (obj, baseScale, factor, time, loop);
	}

	static void shake (GameObject obj, Vector3 baseScale, float factor, float time, bool loop) {
		LeanTween.value (obj, 0f, 1f, time).setOnUpdate ((float newVal) => {
			obj.transform.localScale = baseScale * (1f + (factor - 1f) * Mathf.Sin (newVal * Mathf.PI * 4f) * (1f - newVal));
		}).setOnComplete (() => {
			obj.transform.localScale = baseScale;
			if (loop && obj != null) {
				shake (obj, baseScale, factor, time, loop);
			}
		});
	}

	// A pulse to 1.2 times the current scale and back, every time seconds, until resetbeepElement.
	public static void beepElement (GameObject obj, float time) {
		if (beepBase.ContainsKey (obj)) {
			return;
		}
		beepBase [obj] = obj.transform.localScale;
		beep (obj, obj.transform.localScale, time);
	}

	static void beep (GameObject obj, Vector3 baseScale, float time) {
		LeanTween.value (obj, 0f, 1f, time).setOnUpdate ((float newVal) => {
			obj.transform.localScale = baseScale * (1f + 0.2f * Mathf.Sin (newVal * Mathf.PI));
		}).setOnComplete (() => {
			if (obj != null && beepBase.ContainsKey (obj)) {
				beep (obj, baseScale, time);
			}
		});
	}

	public static void resetbeepElement (GameObject obj) {
		Vector3 baseScale;
		if (beepBase.TryGetValue (obj, out baseScale)) {
			beepBase.Remove (obj);
			LeanTween.cancel (obj);
			obj.transform.localScale = baseScale;
		}
	}
}
