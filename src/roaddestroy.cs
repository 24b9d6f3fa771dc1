using UnityEngine;

public class roaddestroy : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision collision)
	{
		
		// Hides the object owning the hitting Rigidbody; a collider without one throws.
		collision.collider.attachedRigidbody.gameObject.SetActive(false);
	}
}
