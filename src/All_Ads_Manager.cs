/*
 * Drives AdNetwork once in Start from Inspector flags, then lets UI request rewarded videos or a
 * scene change after an interstitial. The flags run in a fixed order, so with show_Banner and
 * hide_Banner both set, the banner is shown and then hidden. Start subscribes to rewards and
 * OnDisable unsubscribes under the same is_Rewarded_Add flag, so changing it at runtime can leave
 * a subscription behind.
 */
using UnityEngine;

using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class All_Ads_Manager : MonoBehaviour {

	public bool show_Banner;
	
	[Space(10)]
	public bool hide_Banner;
	
	[Space(10)]
	public bool preload_Admob_Interstitial;
	
	[Space(10)]
	public bool show_Pause_Gameover_Add;

	[Space(10)]
	public bool is_Rewarded_Add;

    [Space(10)]
    public bool is_Chartboost_Cache;

    [Space(10)]
    public bool is_Chartboost_Show_at_Start;

	[Space(20)]
	public Text reward_val;
	[Space(20)]
	public GameObject Remove_Ads_Button;

	GameController game_controller;
	// Use this for initialization
	void Start () 
	{
		if(show_Banner)
		{
			AdNetwork.showAdMob();
		}

		if(hide_Banner)
		{
			AdNetwork.hideAdmob();
		}


		if(preload_Admob_Interstitial)
		{
			AdNetwork.PreLoad_AdMobInterstitial();
		}

		if(show_Pause_Gameover_Add)
		{
			AdNetwork.Game_Over_Pause_Ads();
		}


		if (is_Rewarded_Add)
		{
			AdNetwork.Rewarded_ad_Announcements += Recieve_Rewarded_Announcements;
			
			AdNetwork.Adcolony_Rewarded_Request();

			AdNetwork.Admob_Rewarded_Request_RewardVideo();
		}
		else
		{
            // Without rewarded mode only an AdColony interstitial is requested.
            AdNetwork.Adcolony_Interstitial_Request();
		}


        if (is_Chartboost_Cache)
        {
            AdNetwork.Chartboost_Interstitial_Cache();
        }

        if (is_Chartboost_Show_at_Start)
        {
            AdNetwork.Chartboost_Interstitial_Show();
        }


		// A missing removeAds key reads 0 and leaves the button shown.
		if (Remove_Ads_Button) {
			if (PlayerPrefs.GetInt ("removeAds") == 1) {
				Remove_Ads_Button.SetActive (false);
			}
		}


		game_controller= FindObjectOfType<GameController>();

	}

	int i;

	void OnDisable()
	{
		if (is_Rewarded_Add) 
		{
			AdNetwork.Rewarded_ad_Announcements -= Recieve_Rewarded_Announcements;
		}
	}

	public void Play_Rewarded_Videos()
	{
		AdNetwork.Show_Rewarded_Ads_All();
	}

	public void Recieve_Rewarded_Announcements(bool val , string name)
	{
		Debug.Log ("receieving info" + val);
	}




	//----------------------------------------------------

	public void Show_Ad_Load_Level(string name)
	{
		StartCoroutine(delay(name));
	}
	
	IEnumerator delay(string name) 
	{
		// WaitForSeconds uses scaled time, so with Time.timeScale at 0 neither the interstitial
		// nor the scene load happens.
		yield return new WaitForSeconds (0.5f);
		AdNetwork.showAdMobInterstitial();
		SceneManager.LoadScene(name);
	}
}
