/*
 * Keeps one Google Mobile Ads interstitial across scene loads and requests, shows and re-requests
 * it. Reading instance builds the holder object, creates the ad and hooks its three events, but it
 * loads nothing. The first ad is asked for by PreLoad_Interstitial, or by show when none is
 * loaded. The loaded and failed events only log. After a failed load, the next preload or show
 * call has to ask again.
 */
using GoogleMobileAds;
using GoogleMobileAds.Api;

using UnityEngine;

/// <summary>
/// Singleton interstitial that lives across scenes; instance creates it on first use. A closed ad
/// asks for the next one at once.
/// </summary>
public class AdmobInterstitial : MonoBehaviour {

	private InterstitialAd interstitial;

	public static AdmobInterstitial _instance = null;

	public static AdmobInterstitial instance
	{
		get
		{
			// On the first read this builds a holder that survives scene loads and wires the ad's
			// events; later reads reuse it.
			if (_instance == null) {
				GameObject AdmobInterstitial = new GameObject ("_admobinterstitial");
				DontDestroyOnLoad (AdmobInterstitial);

				_instance = AdmobInterstitial.AddComponent<AdmobInterstitial> ();
				_instance.InstentiateInterstitial ();
			}
			return _instance;
		}
	}

	void Awake () 
	{
		if (_instance == null) {
			_instance = this;
			DontDestroyOnLoad (this);
		} else {
			if (this != _instance) 
			{
				// A second copy destroys its whole GameObject.
				Destroy (this.gameObject);
			}
		}
	}

	private void InstentiateInterstitial()
	{
		print ("[AdmobInterstitial]-> InstentiateInterstitial ()");

		interstitial = new InterstitialAd(AdNetwork.AD_MOB_INTERSTITIAL_ID);
		interstitial.OnAdLoaded += HandleAdLoaded;
		interstitial.OnAdFailedToLoad += HandleAdFailedToLoad;
		interstitial.OnAdClosed += HandleAdClosed;
	}

	private void RequestInterstitial()
	{
		// Each request lists two test devices and the keyword unitygame.
		AdRequest request = new AdRequest.Builder()
			.AddTestDevice(AdRequest.TestDeviceSimulator)
			.AddTestDevice("YOUR_TEST_DEVICE_ID")
				.AddKeyword("unitygame")
				.Build();
		interstitial.LoadAd(request);
	}

	#region Interstitial callback handlers

	public void HandleAdLoaded(object sender, System.EventArgs args)
	{
		print("HandleInterstitialLoaded event received.");
	}

	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
	}

	public void HandleAdClosed(object sender, System.EventArgs args)
	{
		print("HandleInterstitialClosed event received.");
		// A closed ad asks for the next one at once, so a later show can find one loaded.
		RequestInterstitial();
	}

	#endregion

	/// <summary>
	/// Asks for an interstitial when none is loaded.
	/// </summary>
	public void PreLoad_Interstitial()
	{
		print ("[AdmobInterstitial]-> PreLoad_Interstitial ()");
		if (!interstitial.IsLoaded()) {
			RequestInterstitial();
		}
	}

	/// <summary>
	/// Shows a loaded interstitial, else asks for one.
	/// </summary>
	public void show()
	{
		print ("[AdmobInterstitial]-> show ()");
		if (interstitial.IsLoaded()) {
			interstitial.Show ();
		} else {
			RequestInterstitial();
		}
	}
}
