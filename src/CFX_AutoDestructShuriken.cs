/*
 * Checks the particle system and its children every half second after each enable. Once all have
 * finished, it either deactivates the object, when OnlyDeactivate is set, or destroys it.
 */
using UnityEngine;
using System.Collections;
[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
	public bool OnlyDeactivate;
	private void OnEnable ()
	{
		StartCoroutine ("CheckIfAlive");
	}

	private IEnumerator CheckIfAlive ()
	{
		for (;;) {
			yield return new WaitForSeconds (0.5f);
			if (!GetComponent<ParticleSystem>().IsAlive (true)) {
				if (OnlyDeactivate) {
					gameObject.SetActive (false);
				} else {
					Destroy (gameObject);
				}
				break;
			}
		}
	}
}
