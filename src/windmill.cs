/*
 * Spins its object about one local axis from its starting rotation while mainScript.moveobjects is
 * set; the x, y or z flag picks the axis, and Start tags the object deductscore.
 */
using UnityEngine;

public class windmill : MonoBehaviour 
{
	public float rotVal =0;

	public bool x;
	public bool y;
	public bool z;
	Vector3 currRot;
	public float speedofrot=100;
	// Use this for initialization
	void Start () 
	{
		rotVal = 0f;
		this.gameObject.tag = "deductscore";
		currRot = transform.localRotation.eulerAngles;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (mainScript.moveobjects) {
			
			rotVal = rotVal + (Time.deltaTime * speedofrot);
			// The first set flag in x, y, z order wins, because its branch clears the flags after
			// it.
			if (x) {
				transform.localRotation =  Quaternion.Euler(new Vector3(currRot.x +rotVal ,currRot.y,currRot.z)) ;
				y = false;
				z = false;
			} 
			if (y) {
				transform.localRotation =  Quaternion.Euler(new Vector3(currRot.x ,currRot.y+rotVal,currRot.z)) ;
				x = false;
				z = false;
			} 
			if (z) {
				transform.localRotation =  Quaternion.Euler(new Vector3(currRot.x  ,currRot.y,currRot.z+ rotVal)) ;
				y = false;
				x = false;
			}


		}
	}
}
