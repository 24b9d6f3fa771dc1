using UnityEngine;

// Where a reward star flies to, and where it sits in its own parent.
public class UIAchievementStarHandler : MonoBehaviour {

	public Vector3 destinationPos;
	public Vector3 startposinoriginalparent;
}
