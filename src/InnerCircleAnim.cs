/*
 * After delayTime, runs two endless loops on this object. One tweens the scale from startScale to
 * endScale and the other fades the Image alpha, each restarting from its start value when it
 * completes.
 */
using UnityEngine;
public class InnerCircleAnim : MonoBehaviour
{
	public float delayTime;
	public float animTime;
	public Vector3 startScale;
	public Vector3 endScale;
	private float startTransNo = 255f;
	/// <summary>
	/// Never assigned, so it stays 0 and each fade ends fully transparent.
	/// </summary>
	private float endTransNo;
	private Color origColor;
	private void Start ()
	{
		// White, so the fade changes only alpha and resetFading restores full opacity.
		origColor = Color.white;
		LeanTween.delayedCall (delayTime, () => {
			animCircle ();
			fadeOffcircle ();
		});
	}

	public void animCircle ()
	{
		LeanTween.value (gameObject, startScale, endScale, animTime).setOnUpdate (delegate(Vector3 newVal) {
			gameObject.transform.localScale = newVal;
		}).setOnComplete (delegate() {
			resetanimCircle ();
		});
	}

	public void resetanimCircle ()
	{
		gameObject.transform.localScale = startScale;
		animCircle ();
	}

	public void fadeOffcircle ()
	{
		LeanTween.value (gameObject, startTransNo, endTransNo, animTime).setOnUpdate (delegate(float newVal) {
			// The tween runs on a 0 to 255 scale that is divided back to Unity's 0 to 1 alpha; for
			// example, 127.5 becomes 0.5.
			gameObject.GetComponent<UnityEngine.UI.Image> ().color = new Color (origColor.r, origColor.g, origColor.b, newVal / 255f);
		}).setOnComplete (delegate() {
			resetFading ();
		});
	}

	public void resetFading ()
	{
		gameObject.GetComponent<UnityEngine.UI.Image> ().color = origColor;
		fadeOffcircle ();
	}

	public void animcircle2 ()
	{
	}
}
