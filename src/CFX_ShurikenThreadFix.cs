/*
 * On each enable, turns off emission on every particle system in this object and its children. It
 * waits one frame, then turns emission back on and plays each system with its children.
 */
using UnityEngine;
using System.Collections;
public class CFX_ShurikenThreadFix : MonoBehaviour
{
	private ParticleSystem[] systems;
	private void OnEnable ()
	{
		systems = GetComponentsInChildren<ParticleSystem> ();
		foreach (ParticleSystem ps in systems) {
			ps.enableEmission = false;
		}
		StartCoroutine ("WaitFrame");
	}

	private IEnumerator WaitFrame ()
	{
		yield return null;
		foreach (ParticleSystem ps in systems) {
			ps.enableEmission = true;
			ps.Play (true);
		}
	}
}
