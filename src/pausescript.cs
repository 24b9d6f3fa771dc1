using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pause menu that freezes time and asks for confirmation before leaving to the main menu or the
/// map.
/// </summary>
public class pausescript : MonoBehaviour {

    //vars to change buttons' visibility based whether paused or not 
    public Button unpause;
    public Button mainmenu;
    public Button retrybtn;


    public Button yesbtn;
    public Button nobtn;
    public Text rusure;


    // private enums so that the script knows whether the user pressed the "go to main menu" and "change level buttons" 
    private enum btns {menu, changlvl};
    // so the script knows if the game is in coop mode in order to show the retry button which normal mode has 
    private enum gms {coop,normal};

    // start creates enum objects that will hold whether the game is coop or not. then it checks that value and applies the appropriate enum
    private btns state;
    private gms gmstate;


    // Use this for initialization
    void Start () {
        // Only a gameMode of 2 counts as co-op; any other stored value, or a missing key (read as
        // 0), gives normal mode.
        if (PlayerPrefs.GetInt("gameMode") == 2)
            gmstate = gms.coop;
        if (PlayerPrefs.GetInt("gameMode") != 2)
            gmstate = gms.normal;


        //has the confirm buttons be set off untill the player clicks the buttons
        rusure.gameObject.SetActive(false);
        yesbtn.gameObject.SetActive(false);
        nobtn.gameObject.SetActive(false);


    }


    // Update is called once per frame
    void Update () { }
		


    // reauches buttons and stops time
    public void onpauseclick()
    {
        //makes the retry button invisible
        retrybtn.gameObject.SetActive(false);
        // A timeScale of 0 halts time-scaled movement and physics until unpauseclick or
        // yesbtnclick sets it back to 1.
        Time.timeScale = 0;
    }


    //reacts to goto mainmenu buttons 
    public void onmenuclick()
    {



        // The state is kept: menu by default and after No, or changlvl when the change level button
        // called changelevel before opening this confirmation.
        //chanes visibility so the user cannot clikc a 2nd button
        unpause.gameObject.SetActive(false);
        mainmenu.gameObject.SetActive(false);


        // gives the user the opertuinty confirm/deny they wish to quit 
        yesbtn.gameObject.SetActive(true);
        nobtn.gameObject.SetActive(true);
        rusure.gameObject.SetActive(true);
    }


    //reacts to go to change level button
    public void changelevel()
    {
        //sets enum
        state = btns.changlvl;

    }

    //reacts to resume button 
    public void unpauseclick()
    {
        //resumes time
        Time.timeScale = 1;


        // Retry is shown again only in normal mode; co-op keeps it hidden even after resuming.
        if (gmstate == gms.normal)
        {
            retrybtn.gameObject.SetActive(true);
        }

        if(gmstate == gms.coop)
        {
            retrybtn.gameObject.SetActive(false);
        }

    }

    //reacts to yes in rusure?
    public void yesbtnclick()
    {

        //starts time
        Time.timeScale = 1;
        //goes to level selection
        if (state == btns.changlvl)
        {
            // Time.timeScale is reset to 1 before loading, because a scale of 0 would carry into
            // the next scene and leave it frozen.
            Application.LoadLevel("mapScene");
        }

        //goes to main menu 
        if (state == btns.menu)
        {
            Application.LoadLevel("menuScene");
        }
    }

    //reacts to no in rusure?
    public void nobtnclick()
    {
        state = btns.menu;
        //brings buttons back
        unpause.gameObject.SetActive(true);
        mainmenu.gameObject.SetActive(true);

        //resets panel where the buttonsw were and makes the confirmation dissapear
        rusure.gameObject.SetActive(false);
        yesbtn.gameObject.SetActive(false);
        nobtn.gameObject.SetActive(false);
    }

}
