/*
 * Sets up the mode-selection screen. On start it records a first-time flag, mutes the listed audio
 * sources if the saved sound setting is "Off", and resets the time scale. A button stores the
 * chosen mode, shows an interstitial and the loading object, and then loads a scene for that mode.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class ModeSelection : MonoBehaviour {
    public GameObject Loading_;
    public AudioSource[] audioSources;
    void Start() {
        PlayerPrefs.SetString("FirstTime", "Yes");
        // If no sound setting has been saved, GetString returns an empty string, so the audio
        // stays enabled by default.
        if (PlayerPrefs.GetString("Sound").Equals("Off")) {
            foreach (AudioSource a in audioSources) { a.enabled = false; }
        }
        // Sets the time scale back to 1 so the scene runs normally even if an earlier scene left
        // it paused at 0.
        Time.timeScale = 1;
    }
    public void ModeSelection_Btn(string mode) {
        PlayerPrefs.SetString("Mode", mode);
        AdNetwork.Chartboost_Interstitial_Show();
        Loading_.SetActive(true);
        // Only the exact string "QuickPlay" loads Select_Team; any other mode goes to
        // TeamSelection.
        if (PlayerPrefs.GetString("Mode").Equals("QuickPlay")) {
            SceneManager.LoadScene("Select_Team");
        } else {
            SceneManager.LoadScene("TeamSelection");
        }
    }
    IEnumerator delay() {
        yield return new WaitForSeconds(0.1f);
        if (PlayerPrefs.GetString("Mode").Equals("QuickPlay")) {
            SceneManager.LoadScene("Select_Team");
        } else {
            SceneManager.LoadScene("TeamSelection");
        }
    }
}
