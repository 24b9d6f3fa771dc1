using UnityEngine;

public class movingobject : MonoBehaviour {

	// Moves distance units along direction and back, at speed units a second.
	public Vector3 direction = Vector3.right;
	public float distance = 10f;
	public float speed = 5f;

	float timer;
	float travelled;

	// Update is called once per frame
	void Update () {
		// Like windmill, it moves only while mainScript.moveobjects is set, and resumes where it stopped.
		// It moves by the change of its offset, so positions set by others are kept.
		if (mainScript.moveobjects) {
			timer += Time.deltaTime;
			float offset = Mathf.PingPong (timer * speed, distance);
			transform.localPosition += direction * (offset - travelled);
			travelled = offset;
		}
	}
}
