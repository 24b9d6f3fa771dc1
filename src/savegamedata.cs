/*
 * Drives the level-select map from PlayerPrefs. Start clamps the saved furthest level, places the
 * marker on that level's button and reads the current level. checkmapscene then colours earlier
 * buttons green, disables later ones and hides their stars. On a reported pass beyond the saved
 * maximum, it raises and saves the maximum and flags Update to tween the marker once.
 */
using UnityEngine;
using UnityEngine.UI;

public class savegamedata : MonoBehaviour
{
	#pragma warning disable 0219, 0168
	public GameObject marker;
	public GameObject[] levelbtns;
	public GameObject[] levelpassbtn;
	public GameObject[] stars;
	public GameObject indstar;
	int currentlvl;
	int unlockedlvls;
	int maxlvlbyuser;
	bool moveObj;


	void Start () 
	{
		// The value indexes levelbtns, so negatives fall back to 0 and values past the last
		// button (the last level passed) to the last; a missing key reads 0.
		if(PlayerPrefs.GetInt("maxlevelbyuser") < 0)
		{
			maxlvlbyuser = 0;
		}
		else
		{
			maxlvlbyuser = Mathf.Min(PlayerPrefs.GetInt("maxlevelbyuser"), levelbtns.Length - 1);
		}

		marker.transform.localPosition = levelbtns[maxlvlbyuser].transform.localPosition;
		currentlvl=PlayerPrefs.GetInt("currlevel");
		checkmapscene ();

	}

	void Update()
	{
		
		if (moveObj) {
			// Start placed the marker on the old maximum's button before checkmapscene raised it,
			// so this animates the advance over three seconds.
			LeanTween.moveLocal (marker.gameObject, levelbtns [maxlvlbyuser].transform.localPosition, 3f);
			moveObj = false;
		}
	}


	void checkmapscene()
	{

		if (PlayerPrefs.GetInt("levelpassed")==1) 
		{
			if(currentlvl > maxlvlbyuser)
			{
				maxlvlbyuser = currentlvl;
				PlayerPrefs.SetInt ("maxlevelbyuser", maxlvlbyuser);
			}

			for (int i = 0; i < maxlvlbyuser; i++) {
				
				levelbtns [i].gameObject.GetComponent<Button> ().image.color = Color.green;
				
			}
			// Starts past the furthest level so that level stays playable; with max 2 and five
			// buttons, indices 3 and 4 are disabled.
			for (int j = maxlvlbyuser+1; j > maxlvlbyuser && j < levelbtns.Length ; j++) {
				levelbtns [j].gameObject.GetComponent<Button> ().interactable = false;
				stars [j].gameObject.SetActive (false);
				
			}

			moveObj = true;
		
		}
		if (PlayerPrefs.GetInt("levelpassed")==0)
		{
			for (int i = 0; i < maxlvlbyuser; i++) {
				
				levelbtns [i].gameObject.GetComponent<Button> ().image.color = Color.green; 
				
			}
			for (int j = maxlvlbyuser+1; j > maxlvlbyuser && j < levelbtns.Length ; j++) {
				levelbtns [j].gameObject.GetComponent<Button> ().interactable = false;
				stars [j].gameObject.SetActive (false);
				
			}

		}

	}
}
