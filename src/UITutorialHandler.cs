using UnityEngine;

// The two positions the tutorial pointer moves between.
public class UITutorialHandler : MonoBehaviour {

	public Vector3 movePos;
	public Vector3 initialPos;
}
