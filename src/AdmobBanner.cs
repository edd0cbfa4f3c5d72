using GoogleMobileAds;
using GoogleMobileAds.Api;

using UnityEngine;

/// <summary>
/// Singleton banner that lives across scenes; instance creates it on first use when none is in the
/// scene.
/// </summary>
public class AdmobBanner : MonoBehaviour {

	#region Admob Instentiate Banner			
	private BannerView bannerView;
	private bool adLoaded = false;


	public static AdmobBanner _instance = null;

	public static AdmobBanner instance
	{
		get
		{
			if (_instance == null) {
				_instance = FindObjectOfType (typeof(AdmobBanner)) as AdmobBanner;
				//tell unity not to destroy this object when loading a newscene
				
				if (_instance == null) {
					GameObject bannerObject = new GameObject ("_admobbanner");
					// Made persistent before the component is added, so Awake sees _instance still
					// null, keeps this object and creates its banner.
					DontDestroyOnLoad (bannerObject);
					
					_instance = bannerObject.AddComponent<AdmobBanner> ();
				}
				
			}
			return _instance;
		}
	}

	// Use this for initialization
	void Awake () 
	{
		
		
		if (_instance == null) {
			
			_instance = this;
			//tell unity not to destroy this object when loading a new scene
			DontDestroyOnLoad (this);
			InstentiateBanner ();
			
		} else {
			if (this != _instance) 
			{
				// Destroys duplicates from later scene loads, keeping the first banner.
				Destroy (this.gameObject);
			}
		}
		
		
	}
	
	void Start () 
	{

	}
	
	void Update () 
	{
	}
	
	/// <summary>
	/// Instentiates the banner or any addtional banner(advance)1-Admob banner
	/// </summary>
	private void InstentiateBanner()
	{
		print ("[AdmobBanner]-> InstentiateBanner ()");

		bannerView = new BannerView(AdNetwork.AD_MOB_ID, AdSize.SmartBanner, AdPosition.Top);
		AdRequest request = new AdRequest.Builder()
			.AddTestDevice(AdRequest.TestDeviceSimulator)
			.AddTestDevice("YOUR_TEST_DEVICE_ID")
				.AddKeyword("unitygame")
				.Build();
		// LoadAd is called before the handlers are attached; a load event raised before they are
		// attached is missed, leaving adLoaded false.
		bannerView.LoadAd(request);

		// Called when an ad request has successfully loaded.
		bannerView.OnAdLoaded += HandleAdLoaded;
		// Called when an ad request failed to load.
		bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
		// Called when an ad is clicked.
		bannerView.OnAdOpening += HandleAdOpened;
		// Called when the user returned from the app after an ad click.
		bannerView.OnAdClosed += HandleAdClosing;
		// HandleAdClosing and HandleAdClosed both listen to OnAdClosed, so each close prints
		// twice.
		bannerView.OnAdClosed += HandleAdClosed;

		bannerView.OnAdLeavingApplication += HandleAdLeftApplication;
	}
	
	
	#region Banner callback handlers
	
	public void HandleAdLoaded(object sender, System.EventArgs args)
	{
		print("HandleAdLoaded event received.");
		adLoaded = true;
	}
	
	public void HandleAdFailedToLoad(object sender, System.EventArgs args)
	{
		print("HandleAdFailedToLoad event received.");
	}
	
	public void HandleAdOpened(object sender, System.EventArgs args)
	{
		print("HandleAdOpened event received.");
	}
	
	public void HandleAdClosing(object sender, System.EventArgs args)
	{
		print("HandleAdClosing event received.");
	}
	
	public void HandleAdClosed(object sender, System.EventArgs args)
	{
		print("HandleAdClosed event received.");
	}
	
	public void HandleAdLeftApplication(object sender, System.EventArgs args)
	{
		print("HandleAdLeftApplication event received.");
	}
	
	#endregion

	/// <summary>
	/// Show banner when it is prepared (preloaded)
	/// </summary>
	public void show()
	{
		print ("[AdmobBanner]-> show ()");
		// Until the first load succeeds, show sends a new request instead of showing. Once
		// adLoaded is true it stays true; no handler sets it back.
		if (adLoaded) {
			bannerView.Show ();
		} else {
			AdRequest request = new AdRequest.Builder()
				.AddTestDevice(AdRequest.TestDeviceSimulator)
				.AddTestDevice("YOUR_TEST_DEVICE_ID")
				.AddKeyword("unitygame")
				.Build();
			bannerView.LoadAd(request);
		}
	}

	public void hide()
	{
		print ("[AdmobBanner]-> hide ()");
		bannerView.Hide ();
	}
	#endregion


}
