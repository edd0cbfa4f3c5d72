// Stand-in for the AdColony SDK: Configure registers zones, a request is answered on the next
// frame as from a network, and a shown ad prints one line and raises the SDK's events; the viewer
// closes it on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AdColony
{
	public enum AdOrientationType { AdColonyOrientationPortrait, AdColonyOrientationLandscape, AdColonyOrientationAll }
	public enum AdsIAPEngagementType { AdColonyIAPEngagementEndCard, AdColonyIAPEngagementOverlay }

	public class AppOptions
	{
		public string UserId;
		public AdOrientationType AdOrientation;
	}

	public class AdOptions
	{
	}

	public class Zone
	{
		public string Identifier;
	}

	public class InterstitialAd
	{
		public string ZoneId;
		public bool Expired;
		internal bool Rewarded;
	}

	public static class Ads
	{
		public static event Action<List<Zone>> OnConfigurationCompleted;
		public static event Action<InterstitialAd> OnRequestInterstitial, OnOpened, OnClosed, OnExpiring;
		public static event Action<string> OnRequestInterstitialFailedWithZone;
		public static event Action<InterstitialAd, string, AdsIAPEngagementType> OnIAPOpportunity;
		public static event Action<string, bool, string, int> OnRewardGranted;
		public static event Action<string, string> OnCustomMessageReceived;
		static readonly List<string> zones = new List<string>();

		public static void Configure(string appId, AppOptions options, string[] zoneIds)
		{
			List<Zone> list = new List<Zone>();
			foreach (string id in zoneIds)
			{
				if (!zones.Contains(id)) zones.Add(id);
				list.Add(new Zone { Identifier = id });
			}
			if (OnConfigurationCompleted != null) OnConfigurationCompleted(list);
		}

		public static void RequestInterstitialAd(string zoneId, AdOptions options)
		{
			Engine.Later(delegate
			{
				if (zones.Contains(zoneId))
				{
					// A request counts as rewarded whenever options are passed, and a shown
					// rewarded ad always grants 1 "coins". In the AdColony SDK, whether a zone is
					// rewarded and what its reward is both come from the zone's settings on its
					// servers.
					if (OnRequestInterstitial != null) OnRequestInterstitial(new InterstitialAd { ZoneId = zoneId, Rewarded = options != null });
				}
				else if (OnRequestInterstitialFailedWithZone != null)
				{
					OnRequestInterstitialFailedWithZone(zoneId);
				}
			});
		}

		public static void ShowAd(InterstitialAd ad)
		{
			Console.WriteLine("[AdColony] " + (ad.Rewarded ? "rewarded video" : "interstitial") + " shown");
			if (OnOpened != null) OnOpened(ad);
			if (ad.Rewarded && OnRewardGranted != null) OnRewardGranted(ad.ZoneId, true, "coins", 1);
			Engine.Later(delegate { if (OnClosed != null) OnClosed(ad); });
		}
	}
}
