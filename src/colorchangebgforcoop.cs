using UnityEngine;

// The versus scene's colour change: player 2's camera background follows too.
public class colorchangebgforcoop : colorchangebg {

	// Player 2's camera; player 1 has the main camera.
	public Camera player2cam;

	protected override void paintOthers (Color newValue) {
		player2cam.backgroundColor = newValue;
	}
}
