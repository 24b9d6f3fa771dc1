using UnityEngine;

public class indicatorAnim : MonoBehaviour {

	// The pulse grows the indicator up to pulseScale times its start scale, pulsesPerSecond times a second.
	public float pulseScale = 1.2f;
	public float pulsesPerSecond = 1f;

	Vector3 startScale;
	bool started;
	float timer;

	void Start () {
		startScale = transform.localScale;
		started = true;
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		transform.localScale = startScale * (1f + (pulseScale - 1f) * Mathf.PingPong (timer * pulsesPerSecond * 2f, 1f));
	}

	// Back to the start scale, the pulse starting over.
	public void reset () {
		timer = 0f;
		if (started) {
			transform.localScale = startScale;
		}
	}
}
