using UnityEngine;
#if UNITY_ANDROID || UNITY_IOS
using AdColony;
#endif



public class Adcolony_Manager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	public void RequestAd_Rewarded()
	{
		AdNetwork.Adcolony_Rewarded_Request();
	}

	public void RequestAd_Interstitial()
	{
		AdNetwork.Adcolony_Interstitial_Request();
	}

	public void PlayAd_Adc_Interstitial()
	{
		AdNetwork.Adcolony_Interstitial_Show();
	}

	public void Event_Handlers()
	{
		AdNetwork.Event_Handlers_Adcolony();
	}



	
	}
