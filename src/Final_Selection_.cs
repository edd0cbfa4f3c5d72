/*
 * Runs the team-selection screen. Start picks the panel to show from the stored tournament state,
 * moves the local team between "Local" and a spare "Local1" slot depending on mode, and applies
 * the saved sound setting. Final_Selection for quick play and WorldCup_Play write the chosen sides
 * to "Local" and "Visit", then load the match scene, and both refuse a team facing itself. The
 * other handlers each store one setting for later scenes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Final_Selection_ : MonoBehaviour
{
    private TeamSelection Team_Slection_Script;
    public Text error_text;
    public GameObject Loading_;
    public GameObject continuePanel;
    public GameObject playerPanel;
    public Button pointTable;
    public GameObject SoundOnOff;
    public Sprite SoundOn;
    public Sprite SoundOff;
    public AudioSource[] audioSources;

    void Start()
    {
        // An empty, "End" or "New" value means no tournament in progress. Outside quick play, the
        // player panel then shows, the points table is locked and the state becomes "New".
        if (PlayerPrefs.GetString("WorldCup").Equals(string.Empty) || PlayerPrefs.GetString("WorldCup").Equals("End") || PlayerPrefs.GetString("WorldCup").Equals("New"))
        {
            if (!PlayerPrefs.GetString("Mode").Equals("QuickPlay"))
            {
                continuePanel.SetActive(false);
                playerPanel.SetActive(true);
                pointTable.interactable = false;

                PlayerPrefs.SetString("WorldCup", "New");
            }
        }
        else if (PlayerPrefs.GetString("FirstTime").Equals("Yes"))
        {
            // With a tournament under way, FirstTime "Yes" offers the continue panel and "No"
            // opens the player panel; other values leave the panels as the scene set them.
            if (!PlayerPrefs.GetString("Mode").Equals("QuickPlay"))
            {
                continuePanel.SetActive(true);
            }
        }
        else if (PlayerPrefs.GetString("FirstTime").Equals("No"))
        {
            if (!PlayerPrefs.GetString("Mode").Equals("QuickPlay"))
            {
                playerPanel.SetActive(true);
                continuePanel.SetActive(false);
            }
        }

        // Local1 keeps the tournament's local team while quick play overwrites Local. For example,
        // with tournament team A and quick play: entering saves Local1=A once, and Local later
        // becomes the quick pick B. Back in tournament mode, Local becomes A again and Local1 is
        // cleared.
        if (!PlayerPrefs.GetString("WorldCup").Equals(string.Empty) && PlayerPrefs.GetString("Mode").Equals("QuickPlay") && PlayerPrefs.GetString("Local1").Equals(string.Empty))
        {

            PlayerPrefs.SetString("Local1", PlayerPrefs.GetString("Local"));
            
        }
        else if (!PlayerPrefs.GetString("Local1").Equals(string.Empty) && !PlayerPrefs.GetString("Mode").Equals("QuickPlay"))
        {

            PlayerPrefs.SetString("Local", PlayerPrefs.GetString("Local1"));
            PlayerPrefs.SetString("Local1", string.Empty);

        }

        if (PlayerPrefs.GetString("Sound").Equals("Off"))
        {
            SoundOnOff.GetComponent<Image>().sprite = SoundOff;
            foreach (AudioSource i in audioSources)
            {
                i.enabled = false;
            }
        }
        // Time resets to dropdown index 0 each time the screen opens, until changeTime overwrites
        // it.
        PlayerPrefs.SetInt("Time", 0);
    }


    public void Final_Selection()
    {


        // Compares the static picks on TeamSelection; an equal pair shows the error and stores
        // nothing.
        if (TeamSelection.Selected_country_Player == TeamSelection.Selected_country_Opponent)
        {
            Debug.Log("Do nothing");

            error_text.gameObject.SetActive(true);



        }
        else if (PlayerPrefs.GetString("Mode").Equals("QuickPlay"))
        {

            PlayerPrefs.SetString("Local", TeamSelection.Selected_country_Player);
            PlayerPrefs.SetString("Visit", TeamSelection.Selected_country_Opponent);

            SceneManager.LoadScene("Football_match");

            // LoadScene finishes on the next frame, so the loading panel still gets shown.
            Loading_.SetActive(true);

        }
        else
        {
            
        }


    }

    public void WorldCup_Selection(string type)
    {
        PlayerPrefs.SetString("WorldCup", type);
    }

    public void WorldCup_Play()
    {
        if (WorldCup_TeamSelection.Selected_country_Player == WorldCup_TeamSelection.Selected_country_Opponent)
        {
            Debug.Log("Do nothing");

            error_text.gameObject.SetActive(true);



        }
        else
        {

            PlayerPrefs.SetString("Local", WorldCup_TeamSelection.Selected_country_Player);
            PlayerPrefs.SetString("Visit", WorldCup_TeamSelection.Selected_country_Opponent);
            // LocalGroup is stored only on the tournament path.
            PlayerPrefs.SetString("LocalGroup", WorldCup_TeamSelection.Selected_country_Player_Group);

            Debug.Log(PlayerPrefs.GetString("Local") + " " + WorldCup_TeamSelection.Selected_country_Player);
            Debug.Log(PlayerPrefs.GetString("Visit") + " " + WorldCup_TeamSelection.Selected_country_Opponent);


            SceneManager.LoadScene("Football_Match");

            Loading_.SetActive(true);

        }
    }

    public void Back_Button()
    {
        SceneManager.LoadScene("Home");
    }

    public void changeTime(Dropdown target)
    {
        // Stores the dropdown's index, not its label.
        PlayerPrefs.SetInt("Time", target.value);
    }

    /// <summary>
    /// Switches between "On" and "Off", and leaves things unchanged if Sound holds neither value.
    /// Disabling an AudioSource component stops its playback.
    /// </summary>
    public void soundOnOff()
    {

        if (PlayerPrefs.GetString("Sound").Equals("On"))
        {
            SoundOnOff.GetComponent<Image>().sprite = SoundOff;
            foreach (AudioSource i in audioSources)
            {
                i.enabled = false;
            }
            PlayerPrefs.SetString("Sound", "Off");
        }
        else if (PlayerPrefs.GetString("Sound").Equals("Off"))
        {
            SoundOnOff.GetComponent<Image>().sprite = SoundOn;
            foreach (AudioSource i in audioSources)
            {
                i.enabled = true;
            }
            PlayerPrefs.SetString("Sound", "On");
        }


    }

}
