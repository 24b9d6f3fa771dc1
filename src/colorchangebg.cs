using UnityEngine;

public class colorchangebg : MonoBehaviour {

	public Color[] colors;
	public float changeTime = 1.5f;

	int next;

	// Moves the ambient light and the camera background to the next colour of the list.
	public void colorchange2 () {
		Camera cam = Camera.main;
		Color destcolor = colors [next];
		next = (next + 1) % colors.Length;
		LeanTween.value (gameObject, RenderSettings.ambientLight, destcolor, changeTime).setOnUpdate ((Color newValue) => {
			RenderSettings.ambientLight = newValue;
			cam.backgroundColor = newValue;
			paintOthers (newValue);
		});
	}

	// Other backgrounds that follow the colour.
	protected virtual void paintOthers (Color newValue) {
	}
}
