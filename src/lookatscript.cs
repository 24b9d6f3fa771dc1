using UnityEngine;

public class lookatscript : MonoBehaviour {

	// Use this for initialization
	
	public GameObject car; 
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.rotation = transform.rotation * Quaternion.Euler(0, 0, transform.rotation.z+300);
		// Runs after the spin above, so LookAt overrides it; car must be assigned.
		transform.LookAt(car.transform.position);
		
	}
}
