using UnityEngine;

// Where a UI panel sits and how large it is when shown and when hidden.
public class UITransformHandler : MonoBehaviour {

	public Vector3 activePosition;
	public Vector3 inActivePosition;
	public Vector3 activeScale;
	public Vector3 inActiveScale;
}
