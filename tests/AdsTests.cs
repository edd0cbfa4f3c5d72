/*
 * Checks the game's ad wiring by loading scenes with Engine.Load, driving objects through text
 * commands given to Run (set, tap, wait), and matching the log lines the ad networks print, as
 * returned by Printed. Home loads the Home scene and can switch one All_Ads_Manager flag on before
 * a short wait. Before acting, tests set state such as the removeAds PlayerPrefs key or
 * Advertisement.ready to choose which network branch the game takes. Network reduces a block of
 * printed text to the one game-over ad line it finds.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdsTests : GameTest
{
	/// <summary>
	/// toggle names a bool on All_Ads_Manager to set true; null loads Home with its scene defaults.
	/// </summary>
	void Home(string toggle)
	{
		Engine.Load("Home");
		if (toggle != null) Run("set All_Ads_Manager " + toggle + " true");
		Run("wait 0.1");
	}

	[Fact]
	public void Scene_toggles_show_and_hide_banners_interstitials_chartboost_and_pay_rewarded_videos()
	{
		Home("is_Rewarded_Add");
		string printed = Printed();
		Assert.Contains("[AdMob] banner shown", printed);
		Assert.Contains("HandleInterstitialLoaded", printed);
		Assert.Contains("Request Rewarded Ad", printed);
		Assert.Contains("HandleRewardBasedVideoLoaded", printed);
		Run("tap All_Ads_Manager Play_Rewarded_Videos");
		printed = Printed();
		Assert.Contains("[UnityAds] rewardedVideo shown", printed);
		Assert.Contains("receieving infoTrue", printed);
		// The tap passes ModeSelection as the scene to load along with the interstitial, and the
		// test expects that scene to be current after the wait of 1.
		Run("tap All_Ads_Manager Show_Ad_Load_Level ModeSelection", "wait 1");
		Assert.Contains("[AdMob] interstitial shown", Printed());
		Assert.Equal("ModeSelection", Engine.CurrentScene);
		Engine.Load("Home");
		Run("set All_Ads_Manager hide_Banner true", "set All_Ads_Manager is_Chartboost_Cache true", "set All_Ads_Manager is_Chartboost_Show_at_Start true", "wait 0");
		printed = Printed();
		Assert.Contains("[AdMob] banner hidden", printed);
		Assert.Contains("[Chartboost] interstitial cached", printed);
		Assert.Contains("[Chartboost] interstitial shown", printed);
	}

	[Fact]
	public void Remove_ads_stops_all_but_rewarded_ads_and_hides_its_button()
	{
		// Stored before Home is loaded, so the flag is already set when the Home scene starts.
		PlayerPrefs.SetInt("removeAds", 1);
		Home("is_Rewarded_Add");
		Assert.False(Active("RemoveAds"));
		Run("tap MainMenu PlayButton_OnClickListener", "wait 1");
		string printed = Printed();
		Assert.DoesNotContain("[AdMob] banner shown", printed);
		Assert.DoesNotContain("[AdMob] interstitial shown", printed);
		Assert.DoesNotContain("[Chartboost] interstitial shown", printed);
		Assert.Equal("ModeSelection", Engine.CurrentScene);
		Engine.Load("Football_Match");
		Run("tap GameController LevelFailed", "tap All_Ads_Manager Play_Rewarded_Videos");
		printed = Printed();
		Assert.DoesNotContain("[AdColony] interstitial shown", printed);
		Assert.DoesNotContain("[UnityAds] video shown", printed);
		Assert.Contains("[UnityAds] rewardedVideo shown", printed);
	}

	/// <summary>
	/// Lines are checked in a fixed order and the first match is returned, so if several appeared
	/// Unity Ads would win over AdColony and AdColony over Chartboost; null means none was printed.
	/// </summary>
	static string Network(string printed)
	{
		foreach (string line in new[] { "[UnityAds] video shown", "[AdColony] interstitial shown", "[Chartboost] interstitial shown" })
		{
			if (printed.Contains(line)) return line;
		}
		return null;
	}

	[Fact]
	public void Game_over_ads_alternate_between_unity_ads_and_adcolony_with_chartboost_standing_in()
	{
		Home(null);
		Engine.Load("Football_Match");
		string[] shown = new string[4];
		// Each of the four rounds fails the level and restarts it. Unity Ads is ready only in
		// rounds 0 and 1, so rounds 2 and 3 show what takes its turn. Example: if round 0 showed
		// Unity Ads and round 1 AdColony, round 2 must show Chartboost and round 3 AdColony.
		for (int i = 0; i < 4; i++)
		{
			Advertisement.ready = i < 2;
			// The result is dropped so that only the text from this round's run is passed to
			// Network.
			Printed();
			Run("tap GameController LevelFailed", "tap LevelComplete RefreshButton_OnClickListener");
			shown[i] = Network(Printed());
		}
		Assert.NotEqual(shown[0], shown[1]);
		Assert.Contains("[UnityAds] video shown", new[] { shown[0], shown[1] });
		Assert.Contains("[AdColony] interstitial shown", new[] { shown[0], shown[1] });
		// Without Unity Ads its turn goes to Chartboost; the order carries on across scenes.
		Assert.Equal(shown[0] == "[UnityAds] video shown" ? "[Chartboost] interstitial shown" : shown[0], shown[2]);
		Assert.Equal(shown[1] == "[UnityAds] video shown" ? "[Chartboost] interstitial shown" : shown[1], shown[3]);
	}

	[Fact]
	public void Rewarded_videos_fall_back_from_unity_ads_to_a_held_adcolony_ad_then_admob()
	{
		Home("is_Rewarded_Add");
		Advertisement.ready = false;
		Printed();
		// With Unity Ads not ready, one of the two calls is expected to use AdColony and the other
		// AdMob, and each pays a reward, hence the count of 2.
		All_Ads_Manager ads = Get<All_Ads_Manager>("All_Ads_Manager");
		ads.Play_Rewarded_Videos();
		ads.Play_Rewarded_Videos();
		string printed = Printed();
		Assert.Contains("[AdColony] rewarded video shown", printed);
		Assert.Contains("[AdMob] rewarded video shown", printed);
		Assert.Equal(2, Count(printed, "receieving infoTrue"));
	}

	[Fact]
	public void Adcolony_buttons_request_and_play_with_chartboost_when_none_is_held()
	{
		Home(null);
		Run("tap Adcolony_Manager RequestAd_Rewarded");
		Printed();
		Adcolony_Manager adcolony = Get<Adcolony_Manager>("Adcolony_Manager");
		// The rewarded AdColony ad requested above is played by the interstitial button first; the
		// second press finds no AdColony ad held and falls to Chartboost.
		adcolony.PlayAd_Adc_Interstitial();
		adcolony.PlayAd_Adc_Interstitial();
		string printed = Printed();
		Assert.Contains("[AdColony] rewarded video shown", printed);
		Assert.Contains("[Chartboost] interstitial shown", printed);
		Run("tap Adcolony_Manager RequestAd_Interstitial", "tap Adcolony_Manager PlayAd_Adc_Interstitial");
		Assert.Contains("[AdColony] interstitial shown", Printed());
		// The replacement asked for on opening arrives before the ad is closed, and stays held.
		Run("wait 0.1", "tap Adcolony_Manager PlayAd_Adc_Interstitial");
		Assert.Contains("[AdColony] interstitial shown", Printed());
	}

	[Fact]
	public void A_banner_placed_in_a_scene_shows_and_hides()
	{
		// The banner object is made directly, without loading a scene, and the static AdNetwork
		// calls are expected to reach it.
		new GameObject("AdmobBanner").AddComponent<AdmobBanner>();
		AdNetwork.showAdMob();
		AdNetwork.hideAdmob();
		string printed = Printed();
		Assert.Contains("[AdMob] banner shown", printed);
		Assert.Contains("[AdMob] banner hidden", printed);
	}
}
