using UnityEngine;

public class colorchangebgforcoop : MonoBehaviour {

	public Color[] colors;
	public float changeTime = 1.5f;
	// Player 2's camera; player 1 has the main camera.
	public Camera player2cam;

	int next;

	// Moves the ambient light and both players' camera backgrounds to the next colour of the list.
	public void colorchange2 () {
		Camera cam = Camera.main;
		Color destcolor = colors [next];
		next = (next + 1) % colors.Length;
		LeanTween.value (gameObject, RenderSettings.ambientLight, destcolor, changeTime).setOnUpdate ((Color newValue) => {
			RenderSettings.ambientLight = newValue;
			cam.backgroundColor = newValue;
			player2cam.backgroundColor = newValue;
		});
	}
}
