/*
 * Requests and shows ads from AdMob, AdColony, Chartboost and Unity Ads through static methods.
 * Every non-rewarded show, preload and interstitial request first reads the PlayerPrefs key
 * removeAds and does nothing when it equals 1. A missing key reads as 0, so ads run by default.
 * AdColony state lives in two shared statics, Ad and IsAdAvailable, which only the handlers
 * attached by Event_Handlers_Adcolony fill, so that method must run before any AdColony show can
 * succeed. Rewards from every network reach listeners through the static Rewarded_ad_Announcements
 * event, and several show methods fall through to another network when the first has nothing
 * ready.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using AdColony;
using ChartboostSDK;

#region GoogleAD Includes
using GoogleMobileAds;
using GoogleMobileAds.Api;
#endregion
/// <summary>
/// A MonoBehaviour whose members are mostly static; the Chartboost callbacks and
/// Show_RewardedVideo_Unity are instance methods and need a component on a scene object to be
/// reached.
/// </summary>
public class AdNetwork : MonoBehaviour 
{
	
	/// <summary>
	/// Holds the SDK's rewarded video singleton; it stays null until
	/// Admob_Rewarded_Request_RewardVideo runs on Android or iOS, and Admob_Rewarded_Show_Video
	/// checks for that null.
	/// </summary>
	private static GoogleMobileAds.Api.RewardBasedVideoAd rewardBasedVideo;
	
	/// <summary>
	/// Lets handlers attach once, although every failed load and every close requests a new video
	/// and passes through Admob_Rewarded_Event_Handlers again.
	/// </summary>
	private static bool rewardBasedEventHandlersSet = false;
	
	
	static bool IsAdInitialized = false;
	/// <summary>
	/// Set when AdColony delivers an ad into Ad. Cleared when an ad opens, expires or fails to
	/// load, and on close only when the closed ad is still the held one.
	/// </summary>
	static bool IsAdAvailable = false;
	/// <summary>
	/// Holds only the most recently delivered AdColony ad from either zone, so an interstitial
	/// arriving after a currency ad replaces it and the next show plays whichever came last.
	/// </summary>
	static AdColony.InterstitialAd Ad = null;
	static float currencyPopupTimer;
	bool showInterstitial = true;
	bool showMoreApps = true;
	/// <summary>
	/// Returned by shouldDisplayRewardedVideo; nothing in this class changes it from true.
	/// </summary>
	bool showRewardedVideo = true;
	
	public static string AppID = "YOUR_ADCOLONY_APP_ID";
	/// <summary>
	/// The handlers compare an ad's zone against InterstitialZoneID and CurrencyZoneID to decide
	/// which request to repeat.
	/// </summary>
	public static string InterstitialZoneID = "YOUR_ADCOLONY_INTERSTITIAL_ZONE_ID";
	public static string CurrencyZoneID = "YOUR_ADCOLONY_CURRENCY_ZONE_ID";
	
	/// <summary>
	/// Banner unit ID read by AdmobBanner when it builds its BannerView.
	/// </summary>
	public static string AD_MOB_ID =  "YOUR_ADMOB_BANNER_ID";
	public static string AD_MOB_INTERSTITIAL_ID = "YOUR_ADMOB_INTERSTITIAL_ID";
	
	public static string AD_Rewarded_ID = "YOUR_ADMOB_REWARDED_ID";
	
	/// <summary>
	/// Inserted into the store page address that rateUsLink builds.
	/// </summary>
	public static string PACKAGE_NAME = "com.football.leaguesoccer.sports";
	
	public static string MORE_APPS_URL = "market://search?q=pub:Sample+Games";
	

	
	/// <summary>
	/// val is true in every raise made here; name carries a reward name or message text, and its
	/// content differs by network.
	/// </summary>
	public delegate void Rewarded_video_delegate(bool val, string name);

	/// <summary>
	/// Raised after an AdMob reward, an AdColony reward grant or a finished Unity rewarded video,
	/// each time behind a null check. Being static, it keeps subscribers reachable until they
	/// unsubscribe, as All_Ads_Manager does in OnDisable.
	/// </summary>
	public static event Rewarded_video_delegate Rewarded_ad_Announcements;
	
	
	public static void loadAdNetwork()
	{
		
		LoadAdNetworks();
		
	}

	
	/// <summary>
	/// Starts true, so the first Game_Over_Pause_Ads call tries Unity Ads; each call flips it so
	/// calls alternate.
	/// </summary>
	static bool _is_AlternateAd=true;


	
	/// <summary>
	/// Acts only on Android: it caches a Chartboost interstitial, configures AdColony, then
	/// attaches the AdColony handlers. On iOS none of this runs, although ConfigureAds_Adcolony
	/// itself accepts iPhone.
	/// </summary>
	static void LoadAdNetworks () 
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
			
			
			
			ConfigureAds_Adcolony();
			Event_Handlers_Adcolony();
		}
		
	}
	
	//---------------------------------------------------------------------------------Link
	

	public static string rateUsLink()
	{
		// Joins the store page prefix, PACKAGE_NAME and an English language parameter.
		return "https://play.google.com/store/apps/details?id=" + PACKAGE_NAME + "&hl=en";
	}
	
	public static string moreAppsLink()
	{
		return MORE_APPS_URL;
	}

	//-------------------------------------------------------------------- Admob Public Function ------------------------------------------
	public static void showAdMob()
	{
		// GetInt returns 0 for a missing key, so the banner shows unless removeAds was saved as 1.
		if (PlayerPrefs.GetInt("removeAds") != 1) {
			AdmobBanner.instance.show();
		}
	}
	
	public static void hideAdmob()
	{
		// Not gated on removeAds, so a hide always reaches the banner.
		AdmobBanner.instance.hide();
	}

	public static void showAdMobInterstitial()
	{
		if (PlayerPrefs.GetInt("removeAds") != 1) {
			AdmobInterstitial.instance.show();	
		}
	}

	public static void PreLoad_AdMobInterstitial()
	{
		if (PlayerPrefs.GetInt("removeAds") != 1) {
			AdmobInterstitial.instance.PreLoad_Interstitial();
		}
	}

	//-------------------------------------------------------------------- Admob Rewarded Ads ------------------------------------
	#region "ADMOB_REWARDED"
	public static void Admob_Rewarded_Request_RewardVideo()
	{
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// Each request reuses the SDK singleton and loads a fresh ad into it; handlers attach
			// only on the first pass.
			rewardBasedVideo = RewardBasedVideoAd.Instance;
			Admob_Rewarded_Event_Handlers();
			AdRequest _request = new AdRequest.Builder().Build();
			rewardBasedVideo.LoadAd(_request, AD_Rewarded_ID);
		}
	}

	public static void Admob_Rewarded_Show_Video()
	{
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// Does nothing when no request has run or the load has not finished, and no request is
			// made here.
			if (rewardBasedVideo != null && rewardBasedVideo.IsLoaded())
			{
				rewardBasedVideo.Show();
			}
		}
	}


	public static void Admob_Rewarded_Event_Handlers()
	{
		// Precondition: rewardBasedVideo must already be assigned, as
		// Admob_Rewarded_Request_RewardVideo does just before calling this.
		if (!rewardBasedEventHandlersSet)
		{
			rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
			rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
			rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
			rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
			rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
			rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
			rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
			rewardBasedEventHandlersSet = true;
		}
	}

	public static void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
	{
		print("HandleRewardBasedVideoLoaded event received");
		Debug.Log("HandleRewardBasedVideoLoaded event received");
	}

	public static void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
		Debug.Log("HandleRewardBasedVideoFailedToLoad event received with message: "+ args.Message);
		// Requests again at once, with no delay and no count, so each failure leads straight to
		// another request.
		Admob_Rewarded_Request_RewardVideo();
	}
	
	public static void HandleRewardBasedVideoOpened(object sender, EventArgs args)
	{
		print("HandleRewardBasedVideoOpened event received");
		Debug.Log("HandleRewardBasedVideoOpened event received");
	}
	
	public static void HandleRewardBasedVideoStarted(object sender, EventArgs args)
	{
		print("HandleRewardBasedVideoStarted event received");
		Debug.Log("HandleRewardBasedVideoStarted event received");
	}
	
	public static void HandleRewardBasedVideoClosed(object sender, EventArgs args)
	{
		print("HandleRewardBasedVideoClosed event received");
		Debug.Log("HandleRewardBasedVideoClosed event received");
		// Loads the next video as soon as this one closes, so a later show can find one ready.
		Admob_Rewarded_Request_RewardVideo();
	}
	
	public static void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		string type = args.Type;
		double amount = args.Amount;
		print("HandleRewardBasedVideoRewarded event received for " + amount.ToString() + " " + type);
		Debug.Log("HandleRewardBasedVideoRewarded event received for " + amount.ToString() + " " + type);

		// Listeners receive the amount and type only inside the message text passed as name.
		if (Rewarded_ad_Announcements != null) {
			Rewarded_ad_Announcements(true , "HandleRewardBasedVideoRewarded---- event received for " + amount.ToString() + " " + type);
		}
	}
	
	public static void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
	{
		print("HandleRewardBasedVideoLeftApplication event received");
		Debug.Log("HandleRewardBasedVideoLeftApplication event received");
	}
	#endregion
	//------------------------------------------------------- Adcolony ------------------------------------------------------------
	#region "ADCOLONY"


	public static void ConfigureAds_Adcolony()
	{
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			
			Debug.Log("**** Configure ADC SDK ****");
			// Sends a fixed UserId and allows ads in every orientation.
			AdColony.AppOptions appOptionsInterstitial = new AdColony.AppOptions { UserId = "foo", AdOrientation = AdColony.AdOrientationType.AdColonyOrientationAll };
			// The request methods ask for ads only in these two zones.
			string[] zonesInterstitial = new string[] { InterstitialZoneID, CurrencyZoneID };
			AdColony.Ads.Configure(AppID, appOptionsInterstitial, zonesInterstitial);
		}
	}

	public static void Adcolony_Interstitial_Request()
	{
		// Interstitial requests honor removeAds; Adcolony_Rewarded_Request does not and still
		// loads ads for players who removed them.
		if (PlayerPrefs.GetInt("removeAds") != 1) {
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			{
				Debug.Log("****RequestAd_Interstitial Request Ad ****");
				// The handlers in Event_Handlers_Adcolony store the delivered ad or repeat this
				// request.
				AdColony.Ads.RequestInterstitialAd(InterstitialZoneID, null);
			}
		}
	}
	public static void Adcolony_Rewarded_Request()
	{
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			Debug.Log("**** Request Rewarded Ad ****");
			AdOptions adOptions = new AdOptions();
			// Uses the same request call as the interstitial zone; only the zone ID and the
			// default AdOptions differ.
			AdColony.Ads.RequestInterstitialAd(CurrencyZoneID, adOptions);
		}
	}

	public static void Adcolony_Interstitial_Show()
	{
		if (PlayerPrefs.GetInt("removeAds") != 1) {
			// No zone check is made, so this can show a currency zone ad if that request completed
			// last.
			if (Ad != null && IsAdAvailable) {
				AdColony.Ads.ShowAd(Ad);
			} else {
				// Falls back to Chartboost at the Default location when AdColony has nothing
				// ready.
				Chartboost_Interstitial_Show();
				Debug.Log("****Colony not available****");
			}
		}
	}

	public static void Adcolony_Rewarded_Show()
	{
		if (Ad != null && IsAdAvailable) {
			AdColony.Ads.ShowAd(Ad);
			if (Ad.ZoneId == CurrencyZoneID) {
				currencyPopupTimer = 5.0f;
			}
		} else {
			Debug.Log("****Colony Rewarded not available****");
		}
	}



	/// <summary>
	/// Subscribes anonymous delegates, which cannot be removed later; each call adds another full
	/// set, so calling this twice runs every handler twice per event.
	/// </summary>
	public static void Event_Handlers_Adcolony()
    {

		#region AdColony Event Handlers
		AdColony.Ads.OnConfigurationCompleted += delegate(List<Zone> zones_)
		{
			Debug.Log("AdColony.Ads.OnConfigurationCompleted called");
			// A null or empty zone list leaves IsAdInitialized false.
			if(zones_ == null || zones_.Count <= 0)
			{
			}
			else
			{
				IsAdInitialized = true;
			}
		};
		
		AdColony.Ads.OnRequestInterstitial += delegate(AdColony.InterstitialAd ad_)
		{
			Debug.Log("AdColony.Ads.OnRequestInterstitial called");
			// A delivered ad from any zone overwrites the previous one.
			Ad = ad_;
			IsAdAvailable = true;
		};
		
		AdColony.Ads.OnRequestInterstitialFailedWithZone += delegate(string zoneId)
		{
			Debug.Log("AdColony.Ads.OnRequestInterstitialFailedWithZone called, zone: " + zoneId);
			// Clears availability even if Ad still holds an ad from the other zone, then retries
			// the failed zone at once.
			IsAdAvailable = false;
			
			if(zoneId == InterstitialZoneID)
			{
				Adcolony_Interstitial_Request();
			}
			else if(zoneId == CurrencyZoneID)
			{
				Adcolony_Rewarded_Request();
			}
		};
		
		AdColony.Ads.OnOpened += delegate(AdColony.InterstitialAd ad_)
		{
			Debug.Log("AdColony.Ads.OnOpened called");
			// Requests a replacement as soon as the ad opens, so the next ad can load while this
			// one plays.
			IsAdAvailable = false;
			
			if(ad_.ZoneId == InterstitialZoneID){
				Adcolony_Interstitial_Request();
			}
			else if(ad_.ZoneId == CurrencyZoneID)
			{
				Adcolony_Rewarded_Request();
			}
			
			Debug.Log("zonnnnnneeee_id"+ad_.ZoneId);
		};
		
		AdColony.Ads.OnClosed += delegate(AdColony.InterstitialAd ad_)
		{
			Debug.Log("AdColony.Ads.OnClosed called, expired: " + ad_.Expired);
			// A replacement that loaded while this ad played stays available.
			if(Ad == ad_)
				IsAdAvailable = false;

			Debug.Log("closeeee----"+ad_.ZoneId);
		};
		
		AdColony.Ads.OnExpiring += delegate(AdColony.InterstitialAd ad_)
		{
			Debug.Log("AdColony.Ads.OnExpiring called");
			// Clears the held ad before re-requesting its zone, so the show methods see nothing
			// until the new ad arrives.
			Ad = null;
			IsAdAvailable = false;
			
			if(ad_.ZoneId == InterstitialZoneID){
				Adcolony_Interstitial_Request();
			}
			
			else if(ad_.ZoneId == CurrencyZoneID)
			{
				Adcolony_Rewarded_Request();
			}
			
			Debug.Log("zonnnnnneeee_id"+ad_.ZoneId);

		};
		
		AdColony.Ads.OnIAPOpportunity += delegate(AdColony.InterstitialAd ad_, string iapProductId_, AdColony.AdsIAPEngagementType engagement_)
		{
			Debug.Log("AdColony.Ads.OnIAPOpportunity called");
		};
		
		AdColony.Ads.OnRewardGranted += delegate(string zoneId, bool success, string name, int amount)
		{
			Debug.Log(String.Format("AdColony.Ads.OnRewardGranted called\n\tzoneId: {0}\n\tsuccess: {1}\n\tname: {2}\n\tamount: {3}", zoneId, success, name, amount));
			Debug.Log("Reward player----");
			// success is logged but not checked, so listeners receive true even when it is false.
			if (Rewarded_ad_Announcements != null) {
				Rewarded_ad_Announcements(true , name);
			}

		};
		
		AdColony.Ads.OnCustomMessageReceived += delegate(string type, string message)
		{
			Debug.Log(String.Format("AdColony.Ads.OnCustomMessageReceived called\n\ttype: {0}\n\tmessage: {1}", type, message));
		};
		#endregion
	}
	#endregion
	//------------------------------------------------------- Chartboost ---------------------------------------------------------------

	#region "CHARTBOOST"	


	public static void Chartboost_Interstitial_Cache()
	{
		// Honors removeAds; the cache in LoadAdNetworks does not check it.
		if (PlayerPrefs.GetInt("removeAds") != 1) {
			ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
		}
	}
	
	public static void Chartboost_Interstitial_Show()
	{
		if (PlayerPrefs.GetInt("removeAds") != 1) {
			ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
		}
	}

	private void SetupDelegates_Chartboost() {
	}

	private void Disable_Delegates_Chartboost()
	{
	}

	private void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error) {
		Debug.Log("didFailToLoadRewardedVideo: " + error + " at location " + location);
	}
	
	private void didDismissRewardedVideo(CBLocation location) {
		Debug.Log("didDismissRewardedVideo: " + location);
	}
	
	private void didCloseRewardedVideo(CBLocation location) {
		Debug.Log("didCloseRewardedVideo: " + location);
	}
	
	private void didClickRewardedVideo(CBLocation location) {
		Debug.Log("didClickRewardedVideo: " + location);
	}
	
	private void didCacheRewardedVideo(CBLocation location) {
		Debug.Log("didCacheRewardedVideo: " + location);
	}
	
	private bool shouldDisplayRewardedVideo(CBLocation location) {
		Debug.Log("shouldDisplayRewardedVideo @" + location + " : " + showRewardedVideo);		
		return showRewardedVideo;
	}

	private void didCompleteRewardedVideo(CBLocation location, int reward) {
		Debug.Log("didCompleteRewardedVideo: reward " + reward + " at location " + location);
		Debug.Log ("rewardd Playerrrrrrr");
		}
	
	private void didDisplayRewardedVideo(CBLocation location) {
		Debug.Log("didDisplayRewardedVideo: " + location);
	}


	#endregion
	//------------------------------- Unity Add ------------------------------------------
	#region "UNITY_ADD"

	public static void Unity_Ad_Show()
	{
		if (PlayerPrefs.GetInt("removeAds") != 1) {
			// Shows the default placement only when Unity Ads reports it ready; otherwise nothing
			// is shown or queued.
			if (Advertisement.IsReady())
			{
				Advertisement.Show();
			}
		}
	}

	public void Show_RewardedVideo_Unity()
	{
		Debug.Log ("showCal");
		// Unlike Unity_Ad_Show, this passes a callback so a finished video raises the reward
		// event.
		var options = new ShowOptions { resultCallback = AdCallbackhandler_Unity };
		
		if (Advertisement.IsReady("rewardedVideo"))
		{
			Advertisement.Show("rewardedVideo", options);
		}
		else{
			Debug.Log ("something...");
		}
	}

	public static void AdCallbackhandler_Unity(ShowResult result)
	{
		Debug.Log ("callback");
		// Only Finished raises Rewarded_ad_Announcements, with the literal name "name"; Skipped
		// and Failed only log.
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log ("Ad Finished. Rewarding player...");

			if (Rewarded_ad_Announcements != null) {
				Rewarded_ad_Announcements(true , "name");
			}

			break;
		case ShowResult.Skipped:
			Debug.Log ("Ad skipped. Son, I am dissapointed in you");
			break;
		case ShowResult.Failed:
			Debug.Log ("I swear this has never happened to me before");
			break;
		}
	}
	#endregion
	//------------------------------ Adcolony Chartboost Pause Ads ----------------------------
	#region "ADCOLONY_CHARTBOOST_PAUSE"

	public static void Game_Over_Pause_Ads()
	{
		if (PlayerPrefs.GetInt("removeAds") != 1) {
			// Calls 1, 3 and 5 try Unity Ads and fall back to Chartboost; calls 2 and 4 go to
			// Adcolony_Interstitial_Show, which falls back to Chartboost itself. With removeAds at
			// 1 the flag never flips.
			if (_is_AlternateAd) {

				if (Advertisement.IsReady()) {
					Advertisement.Show();
				} else {
					ChartboostSDK.Chartboost.showInterstitial (ChartboostSDK.CBLocation.Default);
				}


				_is_AlternateAd = false;
				Debug.Log ("_is_AlternateAd--" + _is_AlternateAd);
			} else {

				Adcolony_Interstitial_Show ();
				_is_AlternateAd = true;
				Debug.Log ("_is_AlternateAd--" + _is_AlternateAd);
			}
		}
	}


	/// <summary>
	/// Tries Unity's rewardedVideo placement, then the held AdColony ad, then AdMob. None of these
	/// checks removeAds.
	/// </summary>
	public static void Show_Rewarded_Ads_All()
	{
		Debug.Log ("showCal");
		var options = new ShowOptions { resultCallback = AdCallbackhandler_Unity };
		
		if (Advertisement.IsReady("rewardedVideo"))
		{
			Advertisement.Show("rewardedVideo", options);
		}
		else if (Ad != null && IsAdAvailable) {
			AdColony.Ads.ShowAd(Ad);
			if (Ad.ZoneId == CurrencyZoneID) {
				currencyPopupTimer = 5.0f;
			}
		}
		else{
			// Last resort; shows nothing unless an AdMob rewarded video has finished loading.
			Admob_Rewarded_Show_Video();
		}

	}
	#endregion

}
