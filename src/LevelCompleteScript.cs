/*
 * Sets up the end-of-match screen and its buttons. In quick play, Start reads LevelEnd and timeUp
 * from PlayerPrefs to choose the game-over, time's-up or completed text, and steps the rate-prompt
 * counter; in other modes the panels stay as the scene sets them. Next waits half a second, shows
 * an interstitial, then goes back to team selection for the current mode, marking a tournament as
 * continued.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LevelCompleteScript : MonoBehaviour
{

    public GameObject homeButton;
    public GameObject RefreshButton;
    public GameObject NextButton;
    public GameObject RateDialog;
    public GameObject RateDialogYesButton;
    public GameObject RateDialogNoButton;
    public GameObject overText;
    public GameObject CompleteText;
    public GameObject dialogue;
    public GameObject TimesUptext;
    public GameObject Loading;

    public AudioSource[] audioSources;

    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {
        // WaitForSeconds in Delay runs on scaled time, so a timeScale of 0 would stall the Next
        // button; forcing 1 rules that out.
        Time.timeScale = 1;

        if (PlayerPrefs.GetString("Mode").Equals("QuickPlay"))
        {
            Manage_Rate_Us();
            if (PlayerPrefs.GetString("LevelEnd").Equals("GameOver"))
            {
                CompleteText.SetActive(false);
                NextButton.SetActive(false);
                // timeUp set to 1 picks the time's-up text over the game-over text.
                if (PlayerPrefs.GetInt("timeUp") == 1)
                {
                    TimesUptext.SetActive(true);
                }
                else
                {
                    overText.SetActive(true);
                }
            }
            else
            {
                overText.SetActive(false);
                TimesUptext.SetActive(false);
                CompleteText.SetActive(true);
                NextButton.SetActive(true);
            }
        }
        else
        {

        }

        if (PlayerPrefs.GetString("Sound").Equals("Off"))
        {
            foreach (AudioSource i in audioSources)
            {
                i.enabled = false;
            }
        }
    }

    public void homeButton_OnClickListener()
    {
        Loading.SetActive(true);
        SceneManager.LoadScene("Home");
    }

    public void RefreshButton_OnClickListener()
    {
        Loading.SetActive(true);
        SceneManager.LoadScene("Football_Match");
  
    }

    public void NextButton_OnClickListener()
    {
        Loading.SetActive(true);

        StartCoroutine(Delay());

       
    }

    /// <summary>
    /// The half-second wait lets the loading panel show before the ad and the scene change.
    /// </summary>
    IEnumerator Delay()
    {
        yield return new WaitForSeconds(0.5f);

        AdNetwork.showAdMobInterstitial();

        if (PlayerPrefs.GetString("Mode").Equals("QuickPlay")) 
        {
            SceneManager.LoadScene("Select_Team");
        }
        else
        {
            PlayerPrefs.SetString("FirstTime", "No");
            // A finished "End" tournament keeps its state. Any other becomes "Old", which the
            // team-selection Start treats as in progress, and FirstTime "No" then opens the player
            // panel.
            if (!PlayerPrefs.GetString("WorldCup").Equals("End"))
            {
                PlayerPrefs.SetString("WorldCup", "Old");
            }
            
            SceneManager.LoadScene("TeamSelection");
           
        }
    }

    public void Map_Next_Button()
    {
        Manage_Rate_Us();
    }

    public void RateDialogYesButton_YesButton_OnClickListener()
    {
        Application.OpenURL(AdNetwork.rateUsLink());
        
        
        // Manage_Rate_Us reads the "rate" key and stops prompting.
        PlayerPrefs.SetInt("rate", 1);
        // Save writes the prefs at once, so the rated flag survives a quit.
        PlayerPrefs.Save();
        RateDialog.SetActive(false);
        dialogue.SetActive(true);
    }

    public void RateDialogNoButton_NoButton_OnClickListener() 
    {
		
        RateDialog.SetActive(false);
        dialogue.SetActive(true);
    }

    /// <summary>
    /// The counter alternates 0 and 1, so the prompt appears on every second call until the player
    /// has rated ("rate" 1); any other stored value leaves both panels as they are.
    /// </summary>
    void Manage_Rate_Us()
    {
        // A rated player always lands in case 1, which holds the counter at 0.
        switch (PlayerPrefs.GetInt("rate") == 1 ? 1 : PlayerPrefs.GetInt("Rate_us_bool_manager"))
        {
            case 0:
                RateDialog.SetActive(true);
                dialogue.SetActive(false);
                PlayerPrefs.SetInt("Rate_us_bool_manager", PlayerPrefs.GetInt("Rate_us_bool_manager") + 1);
                break;
            case 1:
                Debug.Log("rate us");
                RateDialog.SetActive(false);
                dialogue.SetActive(true);
                PlayerPrefs.SetInt("Rate_us_bool_manager", 0);
                break;
        }
        Debug.Log("rtttt" + PlayerPrefs.GetInt("Rate_us_bool_manager"));

    }
}
