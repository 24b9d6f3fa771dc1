using UnityEngine;
using UnityEngine.UI;

public class mapScript : MonoBehaviour {
	public GameObject scrollViewObj;
	public GameObject content;
	public Text LevelNos;
	GameObject mainObj;

	// Use this for initialization
	void Start () {
		// Shows the highest level reached out of 100; if the key was never saved, GetInt returns 0
		// and this reads "0/100".
		LevelNos.text = PlayerPrefs.GetInt ("maxlevelbyuser").ToString () + "/100";
		if (LoadManager.getInstance () != null) {
			LoadManager.getInstance().fadeOffLoading();
		}
		mainObj = GameObject.FindGameObjectWithTag("mainObj");
	}

	public void handleLevel(int _num) {
		// Saved so the scene loaded next can read which level to play.
		PlayerPrefs.SetInt("currlevel", _num);
		// A gameMode of 3 opens maincoScene; any other value, including unset 0, opens mainScene.
		Application.LoadLevel(PlayerPrefs.GetInt("gameMode") == 3 ? "maincoScene" : "mainScene");
	}

	public void handleBack() {
		if (LoadManager.getInstance () != null) {
			LoadManager.getInstance ().resetLoadingDirect ();
		}
		Application.LoadLevel("menuScene");
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape) ||
            Input.GetKeyDown(KeyCode.Space))
        {
            // While the recco panel is showing, Escape or Space dismisses it through the tagged
            // mainObj instead of leaving the map.
            if (!mainScript.showingRecco)
            {
                handleBack();
            }
            else
            {
                mainObj.GetComponent<mainScript>().handleReNoOK();
            }
        }
	}
}
