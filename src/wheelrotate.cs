using UnityEngine;

public class wheelrotate : MonoBehaviour {
	#pragma warning disable 0219, 0168
	float rotVal =0f;
	float speedVal =100f;
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () 
	{
		rotVal = rotVal + (Time.deltaTime *speedVal);
		// The accumulated angle sets local x rotation outright, at 100 degrees per second.
		transform.localRotation =  Quaternion.Euler(new Vector3(rotVal ,0,0)) ;
	}
}
