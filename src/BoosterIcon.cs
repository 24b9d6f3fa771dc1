/*
 * Holds three booster sprites set in the Inspector and has no behaviour of its own.
 */
using UnityEngine;
public class BoosterIcon : MonoBehaviour
{
	public Sprite MultiplierBooster;
	public Sprite HealthBooster;
	public Sprite MagnetBooster;
	private void Start ()
	{
	}
}
