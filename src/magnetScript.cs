/*
 * Pulls a box tagged "boxdestroy" toward this object's parent: entering its trigger stores the
 * box, and each frame after that moves it a little closer.
 */
using UnityEngine; 

public class magnetScript : MonoBehaviour {
	
	GameObject collectPts;
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if (collectPts != null) {
			
			lerpTocar(collectPts);
			
		}
	}
	
	void OnTriggerEnter (Collider trigcol)
		
	{
		
		if (trigcol.gameObject.tag == "boxdestroy")
		
		{
			
			// A later tagged box replaces this one, and the earlier box stops moving.
			collectPts = trigcol.gameObject;
			
			
		}
		
		
	}
	
	void lerpTocar (GameObject box)
	
	{
		
		// Each frame closes deltaTime/10.5 of the remaining gap, about 0.16% at 60 fps, so the box
		// slows as it nears the parent and never quite reaches it.
		box.transform.position = Vector3.Lerp(box.transform.position , gameObject.transform.parent.gameObject.transform.position , Time.deltaTime / 10.5f);
		
	}
	
}
