/*
 * Handles the home menu. Start sets up the ad networks once per app run through a static flag,
 * defaults Sound to "On" and applies it to the listed audio sources. The buttons open the rate,
 * more-apps, feedback-mail and privacy pages, or quit. Play shows a loading panel, then after half
 * a second an interstitial, and moves to mode selection.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu_ : MonoBehaviour {

    
    public GameObject Loading_;
    public GameObject SoundOnOff;
    public Sprite SoundOn;
    public Sprite SoundOff;
    public AudioSource[] audioSources;
    /// <summary>
    /// Being static, it lasts across scene loads for the life of the process but resets on an app
    /// restart.
    /// </summary>
    static bool adNetworkLoaded;

    void Start()
    {
        // The ad networks are set up once, on the first visit: loadAdNetwork attaches its AdColony
        // handlers again on every call.
        if (!adNetworkLoaded)
        {
            AdNetwork.loadAdNetwork();
            adNetworkLoaded = true;
        }

        // An empty value means nothing is stored yet; defaulting it lets soundOnOff toggle, since
        // that method ignores other values.
        if (PlayerPrefs.GetString("Sound").Equals(string.Empty))
        {
            PlayerPrefs.SetString("Sound", "On");
        }

        if (PlayerPrefs.GetString("Sound").Equals("On"))
        {
            SoundOnOff.GetComponent<Image>().sprite = SoundOn;
            foreach (AudioSource i in audioSources)
            {
                i.enabled = true;
            }
        }
        else if (PlayerPrefs.GetString("Sound").Equals("Off"))
        {
            SoundOnOff.GetComponent<Image>().sprite = SoundOff;
            foreach (AudioSource i in audioSources)
            {
                i.enabled = false;
            }
        }

    }
    public void PlayButton_OnClickListener()
    {
        Loading_.SetActive(true);

        StartCoroutine(Delay());

        
        
    }

    /// <summary>
    /// The wait gives the loading panel half a second on screen before the ad and the scene change.
    /// </summary>
    IEnumerator Delay()
    {
        yield return new WaitForSeconds(0.5f);

        AdNetwork.showAdMobInterstitial();
        SceneManager.LoadScene("ModeSelection");
    }

    public void MoreButton_OnClickListener()
    {
        Application.OpenURL(AdNetwork.moreAppsLink());
    }

    public void FeedbackButton_OnClickListener() 
    {
		SendFeedbackMail();
    }

    public void Exit_YesButton_OnClickListener()
    {
        Application.Quit();
    }

    public void Exit_NoButton_OnClickListener() 
    {
		
    }

    public void SendFeedbackMail() 
    {
		// With no recipient, the mail app asks for one. EscapeDataString percent-encodes the
		// subject, so a space becomes %20 and the colon %3A.
		Application.OpenURL("mailto:?subject=" + System.Uri.EscapeDataString("Feedback: " + AdNetwork.PACKAGE_NAME));
    }

    public void back()
    {
        Application.LoadLevel("Loading");
    }

    public void RateDialogYesButton_YesButton_OnClickListener() 
    {
       
        Application.OpenURL(AdNetwork.rateUsLink());
    }

    public void Privacy()
    {
        Application.OpenURL("http://studio.example/privacy.html");
    }

    /// <summary>
    /// Same On/Off toggle as the team-selection screen, applied to this scene's audio sources.
    /// </summary>
    public void soundOnOff()
    {
        if (PlayerPrefs.GetString("Sound").Equals("On"))
        {
            SoundOnOff.GetComponent<Image>().sprite = SoundOff;
            foreach (AudioSource i in audioSources) {
                i.enabled = false;
            }
            PlayerPrefs.SetString("Sound","Off");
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
