using UnityEngine;

public class rotateLight : MonoBehaviour {
	public float speed =50f;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Turns speed degrees per second about x and y, independent of frame rate.
		gameObject.transform.Rotate (Time.deltaTime * speed, Time.deltaTime * speed, 0);
	}
}
