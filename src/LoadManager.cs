using UnityEngine;

public class LoadManager : MonoBehaviour {

	// True once the overlay has faded off; cleared whenever it is shown again.
	public static bool LoadingCompleted;
	// The overlay, a child of this object so that it is kept with it across scenes.
	public CanvasGroup overlay;
	public float fadeTime = 0.5f;

	static LoadManager instance;

	void Awake () {
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	public static LoadManager getInstance () {
		return instance;
	}

	// Shows the overlay at once, stopping a fade that may still be running.
	public void resetLoadingDirect () {
		LeanTween.cancel (gameObject);
		LoadingCompleted = false;
		overlay.gameObject.SetActive (true);
		overlay.alpha = 1f;
	}

	public void fadeOffLoading () {
		LeanTween.value (gameObject, 1f, 0f, fadeTime).setOnUpdate ((float newVal) => {
			overlay.alpha = newVal;
		}).setOnComplete (() => {
			overlay.gameObject.SetActive (false);
			LoadingCompleted = true;
		});
	}
}
