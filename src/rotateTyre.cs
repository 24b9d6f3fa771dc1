using UnityEngine;
using UnityEngine.UI;

public class rotateTyre : MonoBehaviour {
	

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Turns 100 degrees per second about -z, opposite a positive z spin.
		GetComponent<RectTransform>().Rotate(new Vector3(0, 0, -1), Time.deltaTime * 100);
	}
}
